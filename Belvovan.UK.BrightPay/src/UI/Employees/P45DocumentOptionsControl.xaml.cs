using System.Windows;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P45DocumentOptionsControl.xaml
    /// </summary>
    public partial class P45DocumentOptionsControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="P45DocumentOptionsControl"/> class.
        /// </summary>
        public P45DocumentOptionsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Member methods

        /// <summary>
        /// Handles the Closed event of the ContextMenu control.
        /// </summary>
        private void ContextMenu_Closed( object sender, RoutedEventArgs args )
        {
            // Entities belongs to the owning window; with no window or no employer loaded there is
            // nothing to adjust.
            var employer = this.FindAncestor<Controls.Window>()?.Entities?.Employer;

            if( employer is null )
                return;

            // If the menu closes with every P45 part unticked, parts 1A and 2 are ticked again, so
            // at least one part is always included.
            if( !employer.P45IsPart1Included && !employer.P45IsPart1AIncluded && !employer.P45IsPart2Included && !employer.P45IsPart3Included )
            {
                employer.P45IsPart1AIncluded = true;
                employer.P45IsPart2Included = true;
            }
        }

        #endregion
    }
}
