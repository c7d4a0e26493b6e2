using System.Windows;
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// The average weekly earnings of the parenting leave in the data context: the calculated
    /// figure, and the figure entered in its place.
    /// </summary>
    public partial class AverageWeeklyEarningsControl : UserControl
    {
        public AverageWeeklyEarningsSettings Settings { get; }

        public AverageWeeklyEarningsControl()
        {
            Settings = new AverageWeeklyEarningsSettings(this);
            InitializeComponent();
        }
    }

    public class AverageWeeklyEarningsSettings
    {
        private readonly FrameworkElement _control;

        public AverageWeeklyEarningsSettings(FrameworkElement control)
        {
            _control = control;
        }

        /// <summary>
        /// Works the leave's average weekly earnings out again, after a date they rest on has
        /// changed. Every parenting leave holds its own CalculateAverageWeeklyEarnings.
        /// </summary>
        public void Recalculate()
        {
            if (_control.DataContext == null) return;
            ((dynamic)_control.DataContext).CalculateAverageWeeklyEarnings();
        }
    }
}
