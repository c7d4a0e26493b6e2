/*
 * A Border that edits the schedule settings of the PeriodType held in its DataContext. The
 * constructor builds two grouped views over the option lists for monthly period end date rules and
 * pay date offset rules. The pay date offset rules are filtered by the period type's basis. On
 * first load, the control sets up validation for the first period end date and asks the period
 * type to guess that date. It then derives EndMonth from the stored year and month, and refreshes
 * the rule view. Changes made to EndMonth are written back to the period type's month and year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;
using PeriodType = Belvovan.UK.BrightPay.Data.PeriodType;
using PeriodTypeBasis = Belvovan.UK.BrightPay.Data.PeriodTypeBasis;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public partial class SetUpScheduleControl : Border
    {
        /// <summary>
        /// Bound month selection, kept as a date; only its year and month are copied back to the
        /// period type.
        /// </summary>
        public static readonly DependencyProperty EndMonthProperty = DependencyProperty.Register(nameof(EndMonth), typeof(DateTime), typeof(SetUpScheduleControl));

        public DateTime EndMonth
        {
            get => (DateTime)GetValue(EndMonthProperty);
            set => SetValue(EndMonthProperty, value);
        }

        public List<DateTime> MonthOptions { get; set; } = PayrollUI.GetMonthOptions();

        /// <summary>
        /// Returns null when there is no DataContext, and throws InvalidCastException when the
        /// DataContext is of another type.
        /// </summary>
        public PeriodType PeriodType => (PeriodType)DataContext;

        public CollectionViewSource MonthlyPeriodEndDateRulesViewSource
        {
            get;
            set;
        }

        public CollectionViewSource RulesViewSource
        {
            get;
            set;
        }

        public SetUpScheduleControl()
        {
            MonthlyPeriodEndDateRulesViewSource = new CollectionViewSource { Source = Entities.MonthlyPeriodEndDateRuleOptions };
            // Groups the options by the value of their "Group" property, so the property must keep
            // that exact name.
            MonthlyPeriodEndDateRulesViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

            RulesViewSource = new CollectionViewSource { Source = Entities.PayDateOffsetRuleOptions };
            RulesViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            // The filter is attached before InitializeComponent, so the view is filtered from the
            // start. Before the DataContext exists, however, the filter accepts everything.
            RulesViewSource.Filter += RulesViewSource_Filter;
            InitializeComponent();
        }

        private void RulesViewSource_Filter(object sender, FilterEventArgs args)
        {
            // Without a PeriodType, the handler returns with Accepted left at its default, so
            // every rule is shown until the refresh on load.
            if (!(PeriodType is PeriodType periodType))
            {
                return;
            }

            // Each item must be a PayDateOffsetRuleOption, or the cast throws.
            PayDateOffsetRule payDateOffsetRule = ((PayDateOffsetRuleOption)args.Item).Key;
            // For any basis other than Monthly, this hides rules whose enum member name contains
            // "Month". Renaming PayDateOffsetRule members changes which rules are offered.
            args.Accepted = periodType.Basis == PeriodTypeBasis.Monthly || !payDateOffsetRule.ToString().Contains("Month");
        }

        private void Border_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribes so the guess and the EndMonth fill run once, and a later reload does
            // not overwrite the user's edits.
            Loaded -= Border_Loaded;

            // Set validation rule messages and ranges.
            _firstPeriodEndDateValidationRule.Message = "The starting " + PeriodType.Name.ToLower() + " must not end beyond the 2025/26 tax year.";
            // The first period end date may not go past the start of the following payroll
            // calendar.
            _firstPeriodEndDateValidationRule.Maximum = Constants.StartOfFollowingPayrollCalendar;

            // Suggest a start date for this period type.
            PeriodType.GuessFirstPeriodEndDate(this.FindWindow<MainWindow>().Entities);

            // Fill in end month.
            EndMonth = PeriodType.FirstMonthlyPeriodEndDateYear.Utc(PeriodType.FirstMonthlyPeriodEndDateMonth, 1);

            // Refresh views.
            RulesViewSource.View.Refresh();
        }

        /// <summary>
        /// Runs after the binding has pushed a new EndMonth. For example, a choice of April 2025
        /// stores month 4 and year 2025, and the day is dropped.
        /// </summary>
        private void EndMonth_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            PeriodType.FirstMonthlyPeriodEndDateMonth = EndMonth.Month;
            PeriodType.FirstMonthlyPeriodEndDateYear = EndMonth.Year;
        }
    }
}
