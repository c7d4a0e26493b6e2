/*
 * Code-behind for a WPF control showing when a postponed auto-enrolment is reassessed. On first
 * load it turns the payslip's deferral date into the text held in ReassessmentPeriod.
 */
using System.Windows;
using System.Windows.Markup;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls
{
    /// <summary>
    /// Interaction logic for PostponementDataBorder.xaml
    /// </summary>
    public partial class PostponementDataBorder : System.Windows.Controls.UserControl, IComponentConnector
    {
        public static readonly DependencyProperty ReassessmentPeriodProperty = DependencyProperty.Register(nameof(ReassessmentPeriod), typeof(string), typeof(PostponementDataBorder));
        public string ReassessmentPeriod
        {
            get => (string)GetValue(ReassessmentPeriodProperty);
            set => SetValue(ReassessmentPeriodProperty, value);
        }

        // Constructor 
        public PostponementDataBorder() => InitializeComponent();

        void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Remove... 
                Loaded -= UserControl_Loaded;

            // Without a payslip context or a deferral date, the text is cleared to null.
            if (DataContext is not Payslip payslip || !payslip.AeEnrolment.DeferralDate.HasValue)
            {
                ReassessmentPeriod = null;
            }
            else if (payslip.Period.Type.GetPeriodOfDate(payslip.AeEnrolment.DeferralDate.Value) is { } period)
            {
                // GetPeriodOfDate looks for the period of the payslip's own period type that
                // contains the deferral date. For example, a type named "Week" with number 12,
                // ending 23 June 2025, gives "Week 12 (ending 23 June, 2025)".
                ReassessmentPeriod = $"{period.Type.Name} {period.Number} (ending {period.EndDate:d MMMM, yyyy})";
            }
            else
            {
                // This is used when no such period is found; a deferral date of 10 May 2025 gives
                // "In 2025/26 tax year".
                ReassessmentPeriod = $"In {payslip.AeEnrolment.DeferralDate.Value:yyyy}/{payslip.AeEnrolment.DeferralDate.Value.AddYears(1):yy} tax year";
            }
        }
    }
}
