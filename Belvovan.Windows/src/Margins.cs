using System.Runtime.InteropServices;

namespace Belvovan.Windows
{
    /// <summary>
    /// The native MARGINS structure passed to DwmExtendFrameIntoClientArea.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Margins
    {
        public int LeftWidth;
        public int RightWidth;
        public int TopHeight;
        public int BottomHeight;

        public Margins(int left, int right, int top, int bottom)
        {
            LeftWidth = left;
            RightWidth = right;
            TopHeight = top;
            BottomHeight = bottom;
        }
    }
}
