/*
 * Code-behind for a popup control that edits a statutory paternity pay for adoption payment on a
 * payslip. On first load it hooks the enclosing Popup: the popup's data context is taken when it
 * is a StatutoryPaternityPayForAdoptionPayment, and every opening sets IsOverridable from whether
 * Shift or Ctrl is down. The handlers then act on that payment through
 * IStatutoryParentingPayPayment. They open a leave dialog after saving, show a print preview of
 * the statutory pay document, and set or undo an amount override. Binding write-backs call
 * OnChanged on the leave.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.UI.Employees.Calendar;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class PaternityLeaveForAdoptionSettingsControl
    {
        #region Properties

        /// <summary>
        /// Registered with no metadata, so it stays false until the popup's Opened handler sets it.
        /// </summary>
        public static readonly DependencyProperty IsOverridableProperty = DependencyProperty.Register( "IsOverridable", typeof( bool ), typeof( PaternityLeaveForAdoptionSettingsControl ) );

        public bool IsOverridable
        {
            get => (bool) GetValue( IsOverridableProperty );
            set => SetValue( IsOverridableProperty, value );
        }

        #endregion

        /// <summary>
        ///     Initialize a new instance of the <see cref="PaternityLeaveForAdoptionSettingsControl" /> class.
        /// </summary>
        public PaternityLeaveForAdoptionSettingsControl()
        {
            InitializeComponent();
        }

        #region Methods

        private void UserControl_Loaded( object sender, RoutedEventArgs args )
        {
            // Unsubscribing keeps the popup handlers from being attached again if Loaded is raised
            // more than once.
            Loaded -= UserControl_Loaded;

            // Any data context of another type becomes null here, which UserControl_SourceUpdated
            // guards against.
            this.FindAncestor<Popup>().DataContextChanged += ( s, a ) => DataContext = a.NewValue as StatutoryPaternityPayForAdoptionPayment;
            // Evaluated once per opening. For example, Ctrl held while opening gives true, and no
            // modifier held gives false.
            this.FindAncestor<Popup>().Opened += ( s, a ) => IsOverridable = Keyboard.IsKeyDown( Key.LeftShift ) || Keyboard.IsKeyDown( Key.RightShift ) || Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl );
        }

        private void Button_Click( object sender, RoutedEventArgs args )
        {
            var window = this.FindWindow<MainWindow>();
            // Pending changes are committed before the modal leave dialog is shown.
            window.Entities.SaveChanges();

            var editForm = new ParentingLeaveDialog( false ) { DataContext = ( (IStatutoryParentingPayPayment) DataContext ).ParentingLeave, Owner = window };
            editForm.ShowDialog();
            // This runs after ShowDialog returns, and only when a PayslipControl encloses this
            // control.
            this.FindAncestor<PayslipControl>()?.UpdateCalendarEvents();
        }

        private void UserControl_SourceUpdated( object sender, DataTransferEventArgs args )
        {
            // A null context means the popup held something other than the expected payment type.
            if( DataContext == null )
                return;

            ( (IStatutoryParentingPayPayment) DataContext ).ParentingLeave.OnChanged();
        }

        private void DocumentButton_Click( object sender, RoutedEventArgs args )
        {
            // Closing happens first, so the popup shuts even when no employee is found.
            this.FindAncestor<Popup>().IsOpen = false;
            var employee = ( DataContext as IStatutoryParentingPayPayment )?.ParentingLeave?.Employee;

            if( employee == null )
                return;

            // The wait cursor is set through the dispatcher before the document is built.
            Dispatcher.Invoke( () => Mouse.OverrideCursor = Cursors.Wait );
            var document = new StatutoryPayDocument( new[] { employee } );
            // The preview is registered as a child of the main window. Its export path is derived
            // from the payslip context's file path, with "Reports" also passed in.
            this.FindWindow<MainWindow>().RegisterChildWindow(
                document.GetPrintDocument().PrintPreview( Dispatcher, new DocumentInfo( new DocumentSettings( "Statutory Pay Calculation and Schedule", false ), PageOrientation.Portrait, employee.Context.Employer.GetClientRecipientOptions( employee ) )
                {
                    Title = employee.FullName + " - Statutory Pay Calculation and Schedule",
                    ExportPath = App.GetExportPath( ( (IStatutoryParentingPayPayment) DataContext ).Payslip.Context.FilePath, "Reports" )
                } ) );
        }

        /// <summary>
        /// Turns the override on and clears the description, then closes the popup without calling
        /// OnChanged.
        /// </summary>
        private void OverrideAmountButton_Click( object sender, RoutedEventArgs args )
        {
            ( (IStatutoryParentingPayPayment) DataContext ).IsAmountOverridden = true;
            ( (IStatutoryParentingPayPayment) DataContext ).Description = null;
            this.FindAncestor<Popup>().IsOpen = false;
        }

        /// <summary>
        /// Turns the override off and calls OnChanged on the parenting leave, then closes the
        /// popup.
        /// </summary>
        private void UndoOverrideAmountButton_Click( object sender, RoutedEventArgs args )
        {
            ( (IStatutoryParentingPayPayment) DataContext ).IsAmountOverridden = false;
            ( (IStatutoryParentingPayPayment) DataContext ).ParentingLeave.OnChanged();
            this.FindAncestor<Popup>().IsOpen = false;
        }

        #endregion
    }
}
