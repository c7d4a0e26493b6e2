/*
 * Holds the state of an average weekly earnings calculation as properties. Each property raises
 * PropertyChanging before and PropertyChanged after every real change, so a bound view can follow
 * it. Subclasses fill the values through protected setters. The qualifying week end and the period
 * start are computed from the stored dates on every read.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Belvovan.UK.Workings
{
    /// <summary>
    /// Calculates the Average Weekly Earnings for an <see cref="Employee"/> from
    /// <see cref="EarningsForParentingLeave"/>.
    /// </summary>
    public abstract class AverageWeeklyEarningsCalculation : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Fields

        private DateTime _qualifyingWeekStartDate;
        /// <summary>
        /// Starts as an empty collection so subclasses can add to it without assigning one first.
        /// </summary>
        private ObservableCollection<EarningsForParentingLeave> _earnings = new ObservableCollection<EarningsForParentingLeave>();
        private decimal _averageWeeklyEarnings;
        private decimal _sumOfEarnings;
        private string _formula;

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public string QualifyingWeekName { get; protected set; }

        public DateTime QualifyingWeekStartDate
        {
            get { return _qualifyingWeekStartDate; }
            protected set
            {
                // An unchanged value raises no events. A change also announces
                // QualifyingWeekEndDate, since that property is computed from this one and has no
                // setter of its own.
                if(Equals(value, _qualifyingWeekStartDate))
                {
                    return;
                }

                OnPropertyChanging();
                OnPropertyChanging(nameof(QualifyingWeekEndDate));

                _qualifyingWeekStartDate = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(QualifyingWeekEndDate));
            }
        }

        /// <summary>
        /// Spans the seven days of the week, with start and end both inclusive.
        /// </summary>
        public DateTime QualifyingWeekEndDate => QualifyingWeekStartDate.AddDays(6); // = 6 days later

        /// <summary>
        /// A plain auto-property, so setting it raises no change events, either for itself or for
        /// PeriodStartDate derived from it.
        /// </summary>
        public DateTime? PeriodEndDate { get; protected set; }

        /// <summary>
        /// Eight weeks of seven days before the end, and null while PeriodEndDate is null.
        /// </summary>
        public DateTime? PeriodStartDate => PeriodEndDate?.AddDays(-56); // = 8 * 7 = 56

        public ObservableCollection<EarningsForParentingLeave> Earnings
        {
            get { return _earnings; }
            protected set
            {
                // Equals compares references here, so a different collection with the same items
                // still raises events. Adding items to the current collection raises none from
                // this class.
                if(Equals(value, _earnings))
                {
                    return;
                }

                OnPropertyChanging();

                _earnings = value;

                OnPropertyChanged();
            }
        }

        public decimal AverageWeeklyEarnings
        {
            get { return _averageWeeklyEarnings; }
            protected set
            {
                if(value == _averageWeeklyEarnings)
                {
                    return;
                }

                OnPropertyChanging();

                _averageWeeklyEarnings = value;

                OnPropertyChanged();
            }
        }

        public decimal SumOfEarnings
        {
            get { return _sumOfEarnings; }
            protected set
            {
                if(value == _sumOfEarnings)
                {
                    return;
                }

                OnPropertyChanging();

                _sumOfEarnings = value;

                OnPropertyChanged();
            }
        }

        public string Formula
        {
            get { return _formula; }
            protected set
            {
                if(value == _formula)
                {
                    return;
                }

                OnPropertyChanging();

                _formula = value;

                OnPropertyChanged();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters pass no argument. With
        /// no subscribers the handler is null and nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanging([CallerMemberName] String propertyName = null) => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        protected virtual void OnPropertyChanged([CallerMemberName] String propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion
    }
}
