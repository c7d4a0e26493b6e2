/*
 * A window that shows set-up previews grouped by period type, from a dictionary keyed by period
 * type id. For each of six known period types, the constructor checks whether its key is present.
 * If so, it marks that type applicable and keeps its list in a matching property. It then picks
 * the initially selected period type in a fixed order from weekly to twelve-monthly, and flags
 * whether more than one type is present. All of this runs before InitializeComponent, so the XAML
 * finds the values already set.
 */
using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public partial class SetUpPreviewDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        /// <summary>
        /// The selected period type; it stays 0 if the dictionary holds none of the six known keys.
        /// </summary>
        public static readonly DependencyProperty PeriodTypeIdProperty = DependencyProperty.Register(nameof(PeriodTypeId), typeof(long), typeof(SetUpPreviewDialog));
        /// <summary>
        /// Each Is…Applicable flag is true only when the dictionary given to the constructor had
        /// that period type's key.
        /// </summary>
        public static readonly DependencyProperty IsWeeksApplicableProperty = DependencyProperty.Register(nameof(IsWeeksApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        public static readonly DependencyProperty IsFortnightsApplicableProperty = DependencyProperty.Register(nameof(IsFortnightsApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        public static readonly DependencyProperty IsFourWeeksApplicableProperty = DependencyProperty.Register(nameof(IsFourWeeksApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        public static readonly DependencyProperty IsMonthsApplicableProperty = DependencyProperty.Register(nameof(IsMonthsApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        public static readonly DependencyProperty IsQuartersApplicableProperty = DependencyProperty.Register(nameof(IsQuartersApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        public static readonly DependencyProperty IsTwelveMonthsApplicableProperty = DependencyProperty.Register(nameof(IsTwelveMonthsApplicable), typeof(bool), typeof(SetUpPreviewDialog));
        /// <summary>
        /// True when two or more of the six flags are set.
        /// </summary>
        public static readonly DependencyProperty IsMultiplePreviewsProperty = DependencyProperty.Register(nameof(IsMultiplePreviews), typeof(bool), typeof(SetUpPreviewDialog));

        public long PeriodTypeId
        {
            get => (long)GetValue(PeriodTypeIdProperty);
            set => SetValue(PeriodTypeIdProperty, value);
        }

        public bool IsWeeksApplicable
        {
            get => (bool)GetValue(IsWeeksApplicableProperty);
            set => SetValue(IsWeeksApplicableProperty, value);
        }

        public bool IsFortnightsApplicable
        {
            get => (bool)GetValue(IsFortnightsApplicableProperty);
            set => SetValue(IsFortnightsApplicableProperty, value);
        }

        public bool IsFourWeeksApplicable
        {
            get => (bool)GetValue(IsFourWeeksApplicableProperty);
            set => SetValue(IsFourWeeksApplicableProperty, value);
        }

        public bool IsMonthsApplicable
        {
            get => (bool)GetValue(IsMonthsApplicableProperty);
            set => SetValue(IsMonthsApplicableProperty, value);
        }

        public bool IsQuartersApplicable
        {
            get => (bool)GetValue(IsQuartersApplicableProperty);
            set => SetValue(IsQuartersApplicableProperty, value);
        }

        public bool IsTwelveMonthsApplicable
        {
            get => (bool)GetValue(IsTwelveMonthsApplicableProperty);
            set => SetValue(IsTwelveMonthsApplicableProperty, value);
        }

        public bool IsMultiplePreviews
        {
            get => (bool)GetValue(IsMultiplePreviewsProperty);
            set => SetValue(IsMultiplePreviewsProperty, value);
        }

        /// <summary>
        /// These preview lists are plain properties with no change notification. They are set only
        /// in the constructor and stay null for absent keys.
        /// </summary>
        public IEnumerable<PeriodPreview> WeekPreviews
        {
            get;
            set;
        }

        public IEnumerable<PeriodPreview> FortnightPreviews
        {
            get;
            set;
        }

        public IEnumerable<PeriodPreview> FourWeekPreviews
        {
            get;
            set;
        }

        public IEnumerable<PeriodPreview> MonthPreviews
        {
            get;
            set;
        }

        public IEnumerable<PeriodPreview> QuarterPreviews
        {
            get;
            set;
        }

        public IEnumerable<PeriodPreview> TwelveMonthPreviews
        {
            get;
            set;
        }

        /// <summary>
        /// Keys other than the six checked below are ignored. A present key with an empty list
        /// still makes its type applicable.
        /// </summary>
        public SetUpPreviewDialog(Dictionary<long, List<PeriodPreview>> periodPreviews)
        {
            if (periodPreviews.ContainsKey(Data.PeriodTypeId.Week))
            {
                IsWeeksApplicable = true;
                WeekPreviews = periodPreviews[Data.PeriodTypeId.Week];
            }

            if (periodPreviews.ContainsKey(Data.PeriodTypeId.Fortnight))
            {
                IsFortnightsApplicable = true;
                FortnightPreviews = periodPreviews[Data.PeriodTypeId.Fortnight];
            }

            if (periodPreviews.ContainsKey(Data.PeriodTypeId.FourWeek))
            {
                IsFourWeeksApplicable = true;
                FourWeekPreviews = periodPreviews[Data.PeriodTypeId.FourWeek];
            }

            if (periodPreviews.ContainsKey(Data.PeriodTypeId.Month))
            {
                IsMonthsApplicable = true;
                MonthPreviews = periodPreviews[Data.PeriodTypeId.Month]; 
            }

            if (periodPreviews.ContainsKey(Data.PeriodTypeId.Quarter))
            {
                IsQuartersApplicable = true;
                QuarterPreviews = periodPreviews[Data.PeriodTypeId.Quarter];
            }

            if (periodPreviews.ContainsKey(Data.PeriodTypeId.TwelveMonth))
            {
                IsTwelveMonthsApplicable = true;
                TwelveMonthPreviews = periodPreviews[Data.PeriodTypeId.TwelveMonth]; 
            }

            // Pick first valid option for initial tab.
            if (IsWeeksApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.Week;
            }
            else if (IsFortnightsApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.Fortnight;
            }
            else if (IsFourWeeksApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.FourWeek;
            }
            else if (IsMonthsApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.Month;
            }
            else if (IsQuartersApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.Quarter;
            }
            else if (IsTwelveMonthsApplicable)
            {
                PeriodTypeId = Data.PeriodTypeId.TwelveMonth;
            }

            // Counts the applicable types. With weeks and months present, this is 1+0+0+1+0+0 = 2
            // > 1, so true. With a single type present it is false.
            IsMultiplePreviews = (IsWeeksApplicable ? 1 : 0)
                + (IsFortnightsApplicable ? 1 : 0)
                + (IsFourWeeksApplicable ? 1 : 0)
                + (IsMonthsApplicable ? 1 : 0)
                + (IsQuartersApplicable ? 1 : 0)
                + (IsTwelveMonthsApplicable ? 1 : 0) > 1;

            // Called last, so the XAML reads the preview properties after they are filled in,
            // since those properties raise no change notice.
            InitializeComponent();
        }
    }
}
