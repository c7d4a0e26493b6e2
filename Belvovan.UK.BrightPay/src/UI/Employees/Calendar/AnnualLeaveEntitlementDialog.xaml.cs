using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// Edits the annual leave settings of the employee (the data context) for the leave year of
    /// the given entitlement; Save commits them and works the entitlement out again, closing
    /// otherwise discards them (the caller commits earlier edits before opening the dialog).
    /// </summary>
    public partial class AnnualLeaveEntitlementDialog
    {
        public static readonly DependencyProperty AnnualLeaveEntitlementProperty = DependencyProperty.Register("AnnualLeaveEntitlement", typeof(AnnualLeaveEntitlement), typeof(AnnualLeaveEntitlementDialog));

        public AnnualLeaveEntitlement AnnualLeaveEntitlement
        {
            get { return (AnnualLeaveEntitlement)GetValue(AnnualLeaveEntitlementProperty); }
            set { SetValue(AnnualLeaveEntitlementProperty, value); }
        }

        /// <summary>
        /// The element the dialog was opened from.
        /// </summary>
        public IInputElement CommandHandler { get; set; }

        private Employee Employee => (Employee)DataContext;

        public AnnualLeaveEntitlementDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            _settingsPanel.DataContext = Employee.GetAnnualLeaveSettings(AnnualLeaveEntitlement.ToDate);
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!this.Validate(false)) return;

            Entities.SaveChanges();
            AnnualLeaveEntitlement = Employee.GetAnnualLeaveEntitlement(AnnualLeaveEntitlement.ToDate, false, false);
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.RevertAllChanges();
            DialogResult = false;
            Close();
        }
    }
}
