using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;

namespace Belvovan.Windows
{
	/// <summary>
	/// A set of static utility methods for window class members.
	/// </summary>
	public class WindowUtilities
	{
		/// <summary>
		/// Does not extend the window frame; composite rendering is not applied.
		/// </summary>
		/// <returns>Always returns <c>false</c>.</returns>
		public static bool ExtendAeroGlass(Window window, int left, int top, int right, int bottom)
		{
			return false;
		}

		/// <summary>
		/// Scales a horizontal length by the X dots per inch (DPI) of a given window relative to 96 DPI.
		/// </summary>
		/// <param name="hwnd">The handle of the window to determine the X dots per inch (DPI).</param>
		/// <param name="length">A length, in device independent units.</param>
		/// <returns>The length, in pixels.</returns>
		public static float DpiAdjustedHorizontalLength(System.IntPtr hwnd, float length)
		{
			// The scale is the window DPI over 96. Example: 10 units at 144 DPI gives 15 pixels.
			return length * (Graphics.FromHwnd(hwnd).DpiX / 96.0f);
		}

		/// <summary>
		/// Scales a vertical length by the Y dots per inch (DPI) of a given window relative to 96 DPI.
		/// </summary>
		/// <param name="hwnd">The handle of the window to determine the Y dots per inch (DPI).</param>
		/// <param name="length">A length, in device independent units.</param>
		/// <returns>The length, in pixels.</returns>
		public static float DpiAdjustedVerticalLength(System.IntPtr hwnd, float length)
		{
			// The Graphics object from FromHwnd is not disposed here.
			return length * (Graphics.FromHwnd(hwnd).DpiY / 96.0f);
		}

		[DllImport("DwmApi.dll", PreserveSig = false)]
		public static extern bool DwmIsCompositionEnabled();

		[DllImport("DwmApi.dll")]
		internal static extern int DwmExtendFrameIntoClientArea(System.IntPtr hwnd, ref Margins pMarInset);
	}
}
