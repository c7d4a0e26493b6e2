using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Interaction logic for SpiralControl.xaml
    /// </summary>
    internal partial class SpiralControl : Canvas
    {
        #region ConstValues

        // Constant Values for Rings
        private const string RingSource = "pack://application:,,,/Resources/Images/Backgrounds/handbook-ring.png";

        // Constant values for positioning
        private const int TopPadding = 10;
        private const int BottomPadding = 5;
        private const int VerticalPadding = TopPadding + BottomPadding;
        private const int RingWidth = 77;
        private const int RingHeight = 62;
        private const int RingSpacing = 31;

        #endregion private Values

        #region  Private Fields

        // Number of rings in the control
        private int _numberOfRings;

        #endregion private Values

        #region Constructor

        /// <summary>
        /// Constructor for the SpiralControl class
        /// </summary>
        public SpiralControl()
        {
            InitializeComponent();
        }

        #endregion

        #region SizeChanged Event Handler

        /// <summary>
        /// Event handler for when the control has been resized
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="args">The SizeChangedEventArgs</param>
        private void Canvas_SizeChanged(object sender, SizeChangedEventArgs args)
        {
            RenderRings();
        }

        /// <summary>
        /// Renders the appropriate number of rings. As rings are added or removed
        /// the rings are also offset to ensure they align with handbook sections
        /// correctly.
        /// </summary>
        private void RenderRings()
        {
            // Clear all rings if the control if the control is to small
            if (ActualHeight < RingSpacing + VerticalPadding)
            {
                // Below RingSpacing + VerticalPadding (46 px) no ring fits, so the control shows
                // none.
                Children.Clear();
                _numberOfRings = 0;
                return;
            }

            // Check if rings need to be added or removed
            if (_numberOfRings * RingSpacing < ActualHeight - VerticalPadding - RingSpacing)
            {
                // Add Rings to fill the screen
                while (_numberOfRings * RingSpacing < ActualHeight - VerticalPadding - RingSpacing)
                {
                    // Rings are added only while the count is below (ActualHeight - 46) / 31 and
                    // removed only above (ActualHeight - 15) / 31. Between the two, small resizes
                    // leave the count unchanged. For a height of 200, rings are added until there
                    // are 5, because 5 * 31 = 155 is not below 154.
                    AddRing();
                }
            }
            
            else if (_numberOfRings * RingSpacing > ActualHeight - VerticalPadding)
            {
                // Remove rings so control cannot display overlapping rings
                while (_numberOfRings * RingSpacing > ActualHeight - VerticalPadding)
                {
                    // RemoveRing drops the last child, so Children must hold only rings, in the
                    // order they were added.
                    RemoveRing();
                }
            }

            // Offset the Y position of the control on the screen
            TranslateTransform.Y = (ActualHeight - VerticalPadding - _numberOfRings * RingSpacing) * 0.5;
        }

        /// <summary>
        /// Adds a ring to the spiral control
        /// </summary>
        private void AddRing()
        {
            // Create a new image control
            var newRing = new Image
            {
                Source = new BitmapImage(new Uri(RingSource)),
                Width = RingWidth,
                Height = RingHeight
            };

            // Set position of the image
            SetTop(newRing, TopPadding + _numberOfRings * RingSpacing);

            // Add the ring to the collection of children of the canvas
            Children.Add(newRing);

            // Increase the number of children in the control
            _numberOfRings ++;
        }

        /// <summary>
        /// Removes a ring from the spiral control
        /// </summary>
        private void RemoveRing()
        {
            // Remove the ring
            Children.RemoveAt(_numberOfRings - 1);

            // Decrease number of children in control
            _numberOfRings --;
        }
        #endregion
    }

}
