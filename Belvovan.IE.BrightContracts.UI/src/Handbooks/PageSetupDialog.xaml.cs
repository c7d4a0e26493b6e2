using System.Windows;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Edits the handbook's paper size, margins (inches) and orientation; the values are written to
    /// the handbook only when the dialog is confirmed, and the caller saves them.
    /// </summary>
    internal partial class PageSetupDialog
    {
        private readonly Handbook _handbook;

        public string Header { get; set; }
        public string OkButtonLabel { get; set; }

        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public double LeftMargin { get; set; }
        public double TopMargin { get; set; }
        public double RightMargin { get; set; }
        public double BottomMargin { get; set; }
        public bool IsLandscape { get; set; }

        public PageSetupDialog(Handbook handbook)
        {
            _handbook = handbook;
            PaperWidth = handbook.PaperWidth;
            PaperHeight = handbook.PaperHeight;
            LeftMargin = handbook.LeftMargin;
            TopMargin = handbook.TopMargin;
            RightMargin = handbook.RightMargin;
            BottomMargin = handbook.BottomMargin;
            IsLandscape = handbook.IsLandscape;

            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (PaperWidth <= LeftMargin + RightMargin || PaperHeight <= TopMargin + BottomMargin)
            {
                new Belvovan.Windows.MessageDialog { Title = "Bright Contracts", Message = "The margins do not leave room on the page.", Owner = this }.ShowDialog();
                return;
            }

            _handbook.PaperWidth = PaperWidth;
            _handbook.PaperHeight = PaperHeight;
            _handbook.LeftMargin = LeftMargin;
            _handbook.TopMargin = TopMargin;
            _handbook.RightMargin = RightMargin;
            _handbook.BottomMargin = BottomMargin;
            _handbook.IsLandscape = IsLandscape;

            DialogResult = true;
            Close();
        }
    }
}
