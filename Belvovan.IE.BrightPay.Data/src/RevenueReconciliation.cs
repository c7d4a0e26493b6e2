using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data.Annotations;
using Belvovan.IE.BrightPay.Data.Ros;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A summary of the Revenue submitted suitable for binding.
    /// </summary>
    public class RevenueReconciliation : INotifyPropertyChanged
    {
        #region properties

        /// <summary>
        /// The first day of the Revenue period. 
        /// </summary>
        public DateTime PeriodStartDate
        {
            get { return _periodStartDate; }
            set
            {
                // The equality check stops repeat events when a bound screen writes back the same
                // value.
                if (value.Equals(_periodStartDate)) return;
                _periodStartDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The last day of the Revenue period. 
        /// </summary>
        public DateTime PeriodEndDate
        {
            get { return _periodEndDate; }
            set
            {
                if (value.Equals(_periodEndDate)) return;
                _periodEndDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The total actual PAYE to be submitted.
        /// </summary>
        public decimal FinalisedTax
        {
            get { return _finalisedTax; }
            set
            {
                if (value == _finalisedTax) return;
                _finalisedTax = value;
                OnPropertyChanged();

                // Computed properties have no setters, so every input must raise their names; a
                // finalised amount feeds FinalisedTotal and its submitted match flag, but not any
                // returned flag.
                OnPropertyChanged(nameof(FinalisedTotal));
                OnPropertyChanged(nameof(IsSubmittedTaxMatch));
            }
        }

        /// <summary>
        /// The amount of PAYE that matches the approved file.
        /// </summary>
        public decimal SubmittedTax
        {
            get { return _submittedTax; }
            set
            {
                if (value == _submittedTax) return;
                _submittedTax = value;
                OnPropertyChanged();

                // A submitted amount is compared against both the finalised and the returned
                // amount, so it raises both match flags as well as SubmittedTotal.
                OnPropertyChanged(nameof(SubmittedTotal));
                OnPropertyChanged(nameof(IsSubmittedTaxMatch));
                OnPropertyChanged(nameof(IsReturnedTaxMatch));
            }
        }

        /// <summary>
        /// The actual PAYE returned by Revenue.
        /// </summary>
        public decimal? ReturnedTax
        {
            get { return _returnedTax; }
            set
            {
                // Lifted comparison on decimal?: null equals null, so setting null twice raises
                // nothing, and null to 0 counts as a change.
                if (value == _returnedTax) return;
                _returnedTax = value;
                OnPropertyChanged();

                // A returned amount only feeds the returned total and the returned match flag, so
                // nothing else is raised.
                OnPropertyChanged(nameof(ReturnedTotal));
                OnPropertyChanged(nameof(IsReturnedTaxMatch));
            }
        }

        /// <summary>
        /// The total actual PRSI to be submitted.
        /// </summary>
        public decimal FinalisedPrsi
        {
            get { return _finalisedPrsi; }
            set
            {
                if (value == _finalisedPrsi) return;
                _finalisedPrsi = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(FinalisedTotal));
                OnPropertyChanged(nameof(IsSubmittedPrsiMatch));
            }
        }

        /// <summary>
        /// The amount of PRSI that matches the approved file.
        /// </summary>
        public decimal SubmittedPrsi
        {
            get { return _submittedPrsi; }
            set
            {
                if (value == _submittedPrsi) return;
                _submittedPrsi = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(SubmittedTotal));
                OnPropertyChanged(nameof(IsSubmittedPrsiMatch));
                OnPropertyChanged(nameof(IsReturnedPrsiMatch));
            }
        }

        /// <summary>
        /// The actual PRSI returned by Revenue.
        /// </summary>
        public decimal? ReturnedPrsi
        {
            get { return _returnedPrsi; }
            set
            {
                if (value == _returnedPrsi) return;
                _returnedPrsi = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(ReturnedTotal));
                OnPropertyChanged(nameof(IsReturnedPrsiMatch));
            }
        }

        /// <summary>
        /// The total actual USC to be submitted.
        /// </summary>
        public decimal FinalisedUsc
        {
            get { return _finalisedUsc; }
            set
            {
                if (value == _finalisedUsc) return;
                _finalisedUsc = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(FinalisedTotal));
                OnPropertyChanged(nameof(IsSubmittedUscMatch));
            }
        }

        /// <summary>
        /// The amount of USC that matches the approved file.
        /// </summary>
        public decimal SubmittedUsc
        {
            get { return _submittedUsc; }
            set
            {
                if (value == _submittedUsc) return;
                _submittedUsc = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(SubmittedTotal));
                OnPropertyChanged(nameof(IsSubmittedUscMatch));
                OnPropertyChanged(nameof(IsReturnedUscMatch));
            }
        }

        /// <summary>
        /// The actual USC returned by Revenue.
        /// </summary>
        public decimal? ReturnedUsc
        {
            get { return _returnedUsc; }
            set
            {
                if (value == _returnedUsc) return;
                _returnedUsc = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(ReturnedTotal));
                OnPropertyChanged(nameof(IsReturnedUscMatch));
            }
        }

        /// <summary>
        /// The total actual LPT to be submitted.
        /// </summary>
        public decimal FinalisedLpt
        {
            get { return _finalisedLpt; }
            set
            {
                if (value == _finalisedLpt) return;
                _finalisedLpt = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(FinalisedTotal));
                OnPropertyChanged(nameof(IsSubmittedLptMatch));
            }
        }

        /// <summary>
        /// The amount of LPT that matches the approved file.
        /// </summary>
        public decimal SubmittedLpt
        {
            get { return _submittedLpt; }
            set
            {
                if (value == _submittedLpt) return;
                _submittedLpt = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(SubmittedTotal));
                OnPropertyChanged(nameof(IsSubmittedLptMatch));
                OnPropertyChanged(nameof(IsReturnedLptMatch));
            }
        }

        /// <summary>
        /// The actual LPT returned by Revenue.
        /// </summary>
        public decimal? ReturnedLpt
        {
            get { return _returnedLpt; }
            set
            {
                if (value == _returnedLpt) return;
                _returnedLpt = value;
                OnPropertyChanged();

                OnPropertyChanged(nameof(ReturnedTotal));
                OnPropertyChanged(nameof(IsReturnedLptMatch));
            }
        }

        /// <summary>
        /// A total of all the finalised tax amounts.
        /// </summary>
        public decimal FinalisedTotal => FinalisedTax + FinalisedUsc + FinalisedPrsi + FinalisedLpt;

        /// <summary>
        /// A total of all the submitted tax amounts.
        /// </summary>
        public decimal SubmittedTotal => SubmittedTax + SubmittedUsc + SubmittedPrsi + SubmittedLpt;

        /// <summary>
        /// A total of all the received tax amounts.
        /// </summary>
        public decimal? ReturnedTotal => ReturnedTax + ReturnedUsc + ReturnedPrsi + ReturnedLpt;

        /// <summary>
        /// Whether the values of the finalised and submitted amounts match for PAYE.
        /// </summary>
        public bool IsSubmittedTaxMatch => SubmittedTax == FinalisedTax;

        /// <summary>
        /// Whether the values of the finalised and submitted amounts match for PRSI.
        /// </summary>
        public bool IsSubmittedPrsiMatch => SubmittedPrsi == FinalisedPrsi;

        /// <summary>
        /// Whether the values of the finalised and submitted amounts match for USC.
        /// </summary>
        public bool IsSubmittedUscMatch => SubmittedUsc == FinalisedUsc;

        /// <summary>
        /// Whether the values of the finalised and submitted amounts match for LPT.
        /// </summary>
        public bool IsSubmittedLptMatch => SubmittedLpt == FinalisedLpt;

        /// <summary>
        /// Whether the values of the finalised and submitted amounts match for the 
        /// total.
        /// </summary>
        public bool IsSubmittedTotalMatch => SubmittedTotal == FinalisedTotal;

        /// <summary>
        /// Whether the values of the submitted and received amounts match for PAYE.
        /// </summary>
        public bool? IsReturnedTaxMatch => ReturnedTax == null ? (bool?)null : ReturnedTax == SubmittedTax;

        /// <summary>
        /// Whether the values of the submitted and received amounts match for PRSI.
        /// </summary>
        public bool? IsReturnedPrsiMatch => ReturnedPrsi == null ? (bool?)null : ReturnedPrsi == SubmittedPrsi;

        /// <summary>
        /// Whether the values of the submitted and received amounts match for USC.
        /// </summary>
        public bool? IsReturnedUscMatch => ReturnedUsc == null ? (bool?)null : ReturnedUsc == SubmittedUsc;

        /// <summary>
        /// Whether the values of the submitted and received amounts match for LPT.
        /// </summary>
        public bool? IsReturnedLptMatch => ReturnedLpt == null ? (bool?)null : ReturnedLpt == SubmittedLpt;

        /// <summary>
        /// Whether the values of the submitted and received amounts match for the
        /// total.
        /// </summary>
        public bool? IsReturnedTotalMatch => ReturnedTotal == null ? (bool?)null : ReturnedTotal == SubmittedTotal;

        #endregion

        #region fields

        private DateTime _periodStartDate;
        private DateTime _periodEndDate;
        private decimal _finalisedTax;
        private decimal _submittedTax;
        /// <summary>
        /// Null means Revenue has not reported this amount.
        /// </summary>
        private decimal? _returnedTax;
        private decimal _finalisedPrsi;
        private decimal _submittedPrsi;
        private decimal? _returnedPrsi;
        private decimal _finalisedUsc;
        private decimal _submittedUsc;
        private decimal? _returnedUsc;
        private decimal _finalisedLpt;
        private decimal _submittedLpt;
        private decimal? _returnedLpt;

        /// <summary>
        /// The P30 is held so Refresh can reload amounts later; it is read-only here and set once
        /// in the constructor.
        /// </summary>
        private readonly P30 _p30;
        /// <summary>
        /// Null until the first Refresh; holds the P30's LastCalculated from the last successful
        /// update.
        /// </summary>
        private DateTime? _lastCalculated;

        #endregion

        #region events

        /// <summary>
        /// When a property on this object has been updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region construction

        /// <summary>
        /// Create a reconciliation for the submitted P30. 
        /// </summary>
        /// <param name="p30">The submitted P30.</param>
        /// <param name="revenueResponse">The Revenue response for the submitted P30.</param>
        public RevenueReconciliation(P30 p30, ReturnLookupResponse revenueResponse)
        {
            // p30 must not be null, since its dates are read straight away.
            _p30 = p30;
            PeriodStartDate = p30.PeriodStartDate;
            PeriodEndDate = p30.PeriodEndDate;
            // Refresh is called after _p30 is assigned because it reads the P30; the returned
            // amounts are set afterwards so their match flags compare against the freshly loaded
            // submitted amounts.
            Refresh();
            // With no Revenue response the returned amounts stay null, so ReturnedTotal and every
            // IsReturned match flag stay null, meaning not yet known rather than mismatched.
            if (revenueResponse != null)
            {
                ReturnedTax = revenueResponse.Totals.TaxOnIncome;
                ReturnedUsc = revenueResponse.Totals.Usc;
                ReturnedPrsi = revenueResponse.Totals.Prsi;
                ReturnedLpt = revenueResponse.Totals.Lpt;
            }
        }

        /// <summary>
        /// Update the finalised and submitted amounts from the P30.
        /// </summary>
        public void Refresh()
        {
            // Refresh is skipped only when the P30's LastCalculated equals the stamp taken on the
            // previous run; on the first call _lastCalculated is null, so the amounts are always
            // loaded once.
            if (_lastCalculated.HasValue && _lastCalculated.Value == _p30.LastCalculated)
            {
                // already up to date
                return;
            }

            // update the amounts
            FinalisedTax = _p30.Paye;
            FinalisedUsc = _p30.Usc;
            FinalisedPrsi = _p30.Prsi;
            FinalisedLpt = _p30.Lpt;

            // The submitted amounts must be recalculated on the P30 before they are read,
            // otherwise SubmittedTax and the others would pick up values from the P30's previous
            // state.
            _p30.CalculateSubmittedAmounts();
            SubmittedTax = _p30.SubmittedPaye;
            SubmittedUsc = _p30.SubmittedUsc;
            SubmittedPrsi = _p30.SubmittedPrsi;
            SubmittedLpt = _p30.SubmittedLpt;

            // The stamp is taken last, so if any step above throws, the next Refresh call runs the
            // whole update again.
            _lastCalculated = _p30.LastCalculated;
        }

        #endregion

        #region events

        /// <summary>
        /// Invoke the PropertyChanged event when a property changes.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The property's own event is raised before the dependent total flags so listeners see
            // the updated total first.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // IsSubmittedTotalMatch has no setter of its own, so it is announced here whenever
            // either total it compares is announced; any new property feeding a total must raise
            // that total's name for this to fire.
            if (propertyName == nameof(FinalisedTotal) || propertyName == nameof(SubmittedTotal))
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSubmittedTotalMatch)));
            }

            // SubmittedTotal feeds both match flags; for example a change to SubmittedUsc raises
            // SubmittedTotal, which raises both IsSubmittedTotalMatch and IsReturnedTotalMatch.
            if (propertyName == nameof(SubmittedTotal) || propertyName == nameof(ReturnedTotal))
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsReturnedTotalMatch)));
            }
        }

        #endregion
    }
}
