/*
 * Code-behind for a popup control that shows a payslip Note. Once loaded, it copies the enclosing
 * Popup's data context, or null when that context is not a Note.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class NoteSettingsControl
    {
        /// <summary>
        ///     Initialize a new instance of the <see cref="NoteSettingsControl" /> class.
        /// </summary>
        public NoteSettingsControl()
        {
            InitializeComponent();
        }

        #region Methods

        private void UserControl_Loaded( object sender, RoutedEventArgs args )
        {
            // Detaching keeps a repeated Loaded event from attaching the popup handler twice.
            Loaded -= UserControl_Loaded;

            this.FindAncestor<Popup>().DataContextChanged += ( s, a ) => DataContext = a.NewValue as Note;
        }

        #endregion
    }
}
