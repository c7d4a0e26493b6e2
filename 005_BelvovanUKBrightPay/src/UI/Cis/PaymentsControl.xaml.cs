using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// The CIS payments screen: one tax month, the subcontractors, and the payment statement of
    /// the subcontractor selected for that month.
    /// </summary>
    public partial class PaymentsControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        public PaymentsControl()
        {
            InitializeComponent();
        }

        /// <summary>The tax period shown.</summary>
        public TaxPeriod Period { get; private set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            TaxPeriodComboBox.ItemsSource = Entities.TaxMonths;
            SubcontractorsListBox.ItemsSource = Entities.Subcontractors.ToList().OrderBy(e => e.TradingName).ToList();
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Cis/Payments/Month[Number=3]/Subcontractor[Id=5]" shows subcontractor 5 in tax
            // month 3; "Cis/Payments" alone leaves the screen as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (!instruction.HasParameter("Number") || !int.TryParse(instruction["Number"], out int number))
                return;

            TaxPeriod period = ((IEnumerable<TaxPeriod>) Entities.TaxMonths).Concat((IEnumerable<TaxPeriod>) Entities.TaxWeeks).FirstOrDefault(e => e.Type.Name == instruction.Name && e.Number == number);
            if (period == null)
                return;

            Period = period;
            TaxPeriodComboBox.SelectionChanged -= TaxPeriodComboBox_SelectionChanged;
            TaxPeriodComboBox.SelectedItem = period;
            TaxPeriodComboBox.SelectionChanged += TaxPeriodComboBox_SelectionChanged;
            ((INavigationPathHandler) SubcontractorPayslipControl).Navigate(navigationPath.GetSubPath());
        }

        private void TaxPeriodComboBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (TaxPeriodComboBox.SelectedItem is TaxPeriod period)
                Navigate(period, SubcontractorsListBox.SelectedItem as Subcontractor, args, TaxPeriodComboBox_SelectionChanged);
        }

        private void SubcontractorsListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (Period != null && SubcontractorsListBox.SelectedItem is Subcontractor subcontractor)
                Navigate(Period, subcontractor, args, SubcontractorsListBox_SelectionChanged);
        }

        private void Navigate(TaxPeriod period, Subcontractor subcontractor, SelectionChangedEventArgs args, SelectionChangedEventHandler handler)
        {
            this.FindNavigator().Navigate(Dispatcher, $"Cis/Payments/{period.Type.Name}[Number={period.Number}]{(subcontractor != null ? $"/Subcontractor[Id={subcontractor.Id}]" : null)}", args, handler);
        }
    }
}
