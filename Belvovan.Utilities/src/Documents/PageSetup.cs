/*
 * Holds paper size and margins, raising PropertyChanging before and PropertyChanged after each
 * setter write. The first IsLandscape assignment only records the orientation; later changes
 * rotate width, height and margins through the same setters. UsePaperType copies a PaperType's
 * sizes, oriented by the current IsLandscape.
 */
using System.ComponentModel;

namespace Belvovan.Utilities.Documents
{
    public class PageSetup : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public event PropertyChangingEventHandler? PropertyChanging;
        public event PropertyChangedEventHandler? PropertyChanged;

        private double _paperWidth;
        private double _paperHeight;
        /// <summary>
        /// True until IsLandscape is first assigned, so that assignment describes how the stored
        /// sizes are already oriented instead of rotating them.
        /// </summary>
        private bool _isFirstLandscapeSetting = true;
        private bool _isLandscape;
        private double _leftMargin;
        private double _topMargin;
        private double _rightMargin;
        private double _bottomMargin;

        public double PaperWidth
        {
            get { return _paperWidth; }
            set { OnPropertyChanging(nameof(PaperWidth)); _paperWidth = value; OnPropertyChanged(nameof(PaperWidth)); }
        }

        public double PaperHeight
        {
            get { return _paperHeight; }
            set { OnPropertyChanging(nameof(PaperHeight)); _paperHeight = value; OnPropertyChanged(nameof(PaperHeight)); }
        }

        public bool IsLandscape
        {
            get { return _isLandscape; }
            set
            {
                // Assigning the current value raises no events and swaps nothing.
                if (_isLandscape != value)
                {
                    OnPropertyChanging(nameof(IsLandscape));
                    _isLandscape = value;
                    OnPropertyChanged(nameof(IsLandscape));

                    // Swaps go through the public setters, so a toggle raises events for both
                    // sizes and all four margins. Example: Left 10, Top 20, Right 30, Bottom 40
                    // become Top 10, Left 20, Bottom 30, Right 40.
                    if (!_isFirstLandscapeSetting)
                    {
                        // The old width is saved first because the next line overwrites it.
                        var paperWidth = PaperWidth;
                        PaperWidth = PaperHeight;
                        PaperHeight = paperWidth;

                        var topMargin = TopMargin;
                        var bottomMargin = BottomMargin;

                        TopMargin = LeftMargin;
                        LeftMargin = topMargin;

                        BottomMargin = RightMargin;
                        RightMargin = bottomMargin;
                    }
                }

                // Cleared even when the value did not change, so setting false on a new instance
                // still uses up the first setting.
                if (_isFirstLandscapeSetting)
                {
                    _isFirstLandscapeSetting = false;
                }
            }
        }

        public double LeftMargin
        {
            get { return _leftMargin; }
            set { OnPropertyChanging(nameof(LeftMargin)); _leftMargin = value; OnPropertyChanged(nameof(LeftMargin)); }
        }

        public double TopMargin
        {
            get { return _topMargin; }
            set { OnPropertyChanging(nameof(TopMargin)); _topMargin = value; OnPropertyChanged(nameof(TopMargin)); }
        }

        public double RightMargin
        {
            get { return _rightMargin; }
            set { OnPropertyChanging(nameof(RightMargin)); _rightMargin = value; OnPropertyChanged(nameof(RightMargin)); }
        }

        public double BottomMargin
        {
            get { return _bottomMargin; }
            set { OnPropertyChanging(nameof(BottomMargin)); _bottomMargin = value; OnPropertyChanged(nameof(BottomMargin)); }
        }

        /// <summary>
        /// Margins are left untouched. Example: A4 (210 x 297) with IsLandscape true gives
        /// PaperWidth 297 and PaperHeight 210.
        /// </summary>
        public void UsePaperType(PaperType paperType)
        {
            PaperWidth = (IsLandscape ? paperType.HeightInMm : paperType.WidthInMm);
            PaperHeight = (IsLandscape ? paperType.WidthInMm : paperType.HeightInMm);
        }

        protected void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
