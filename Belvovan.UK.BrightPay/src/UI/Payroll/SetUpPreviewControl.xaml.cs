/*
 * A user control that summarises one period type's preview periods. The caller binds PeriodTypeId
 * and PeriodPreviews, and the Loaded handler turns them into values for display. It looks up the
 * period type's name, then counts the previews in total, those without a pay date and those with
 * one. It stores each result in a dependency property so the XAML can bind to it. Nothing
 * recomputes these values if the inputs change after the first load.
 */
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public partial class SetUpPreviewControl : UserControl
    {
        /// <summary>
        /// Input: the id looked up in Entities.PeriodTypes on load to fill PeriodTypeName.
        /// </summary>
        public static readonly DependencyProperty PeriodTypeIdProperty = DependencyProperty.Register(nameof(PeriodTypeId), typeof(long), typeof(SetUpPreviewControl));
        public static readonly DependencyProperty PeriodTypeNameProperty = DependencyProperty.Register(nameof(PeriodTypeName), typeof(string), typeof(SetUpPreviewControl));
        /// <summary>
        /// Input: the previews to count; when null, the three count properties keep their default
        /// of 0.
        /// </summary>
        public static readonly DependencyProperty PeriodPreviewsProperty = DependencyProperty.Register(nameof(PeriodPreviews), typeof(IEnumerable<PeriodPreview>), typeof(SetUpPreviewControl));
        public static readonly DependencyProperty NumberOfPeriodsProperty = DependencyProperty.Register(nameof(NumberOfPeriods), typeof(int), typeof(SetUpPreviewControl));
        public static readonly DependencyProperty NumberOfPeriodsNotIncludedProperty = DependencyProperty.Register(nameof(NumberOfPeriodsNotIncluded), typeof(int), typeof(SetUpPreviewControl));
        public static readonly DependencyProperty NumberOfPeriodsIncludedProperty = DependencyProperty.Register(nameof(NumberOfPeriodsIncluded), typeof(int), typeof(SetUpPreviewControl));

        public long PeriodTypeId
        {
            get => (long)GetValue(PeriodTypeIdProperty);
            set => SetValue(PeriodTypeIdProperty, value);
        }

        public string PeriodTypeName
        {
            get => (string)GetValue(PeriodTypeNameProperty);
            set => SetValue(PeriodTypeNameProperty, value);
        }

        public IEnumerable<PeriodPreview> PeriodPreviews
        {
            get => (IEnumerable<PeriodPreview>)GetValue(PeriodPreviewsProperty);
            set => SetValue(PeriodPreviewsProperty, value);
        }

        public int NumberOfPeriods
        {
            get => (int)GetValue(NumberOfPeriodsProperty);
            set => SetValue(NumberOfPeriodsProperty, value);
        }

        public int NumberOfPeriodsNotIncluded
        {
            get => (int)GetValue(NumberOfPeriodsNotIncludedProperty);
            set => SetValue(NumberOfPeriodsNotIncludedProperty, value);
        }

        public int NumberOfPeriodsIncluded
        {
            get => (int)GetValue(NumberOfPeriodsIncludedProperty);
            set => SetValue(NumberOfPeriodsIncludedProperty, value);
        }

        public SetUpPreviewControl()
        {
            InitializeComponent();
        }

        private void SetUpPreviewControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribes first so the lookup and counts run once, even if the control is
            // unloaded and loaded again, for example when its tab is revisited.
            Loaded -= SetUpPreviewControl_Loaded;

            // LINQ First throws InvalidOperationException when no period type has this id. The
            // name is set before the null check, so it appears even without previews.
            PeriodTypeName = Entities.PeriodTypes.First(e => e.Id == PeriodTypeId).Name;

            if (PeriodPreviews is null)
            {
                return;
            }

            // The sequence is enumerated three times. For 52 previews where 2 have no pay date,
            // this gives 52 in total, 2 not included and 50 included.
            NumberOfPeriods = PeriodPreviews.Count();
            NumberOfPeriodsNotIncluded = PeriodPreviews.Count(e => e.PayDate is null);
            NumberOfPeriodsIncluded = PeriodPreviews.Count(e => e.PayDate != null);
        }
    }
}
