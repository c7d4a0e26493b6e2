/*
 * Holds one PRSI subclass: its class, its name, a band for each of the weekly and monthly bases,
 * and a list of contribution rates. From those rates it derives separate employee and employer
 * rate tables, each keyed by basis. Within a table, consecutive rates sharing the same rate are
 * merged into one wider band. The tables and FullName are computed lazily on first read and then
 * cached, so Rates, Name and the class properties need to be settled before any of them is read.
 */
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2012 {
    /// <summary>Represents a PRSI subclass.</summary>
    public class PrsiSubclass {
        /// <summary>Contains basic information about the PRSI subclass, enough for it to be included in a reference to it elsewhere.</summary>
        /// <param name="prsiClass">The PRSI class that this subclass is part of.</param>
        /// <param name="name">The subclass's name or identifier.</param>
        /// <param name="rates">The subclass's contribution rate information.</param>
        public PrsiSubclass(PrsiClass prsiClass, string name, Band weeklyBand, Band monthlyBand, params PrsiContributionRate[] rates) {
            PrsiClass = prsiClass;
            Name = name;
            // Copies the params array into a new list, so later changes to the caller's array are
            // not seen; passing no rates gives an empty list rather than null.
            Rates = new List<PrsiContributionRate>(rates);
            // Replaces the empty dictionary from the field initializer, with both bases always
            // present, so GetBand finds a key for either Week or Month.
            _bands = new Dictionary<PeriodTypeBasis, Band> {
                { PeriodTypeBasis.Week, weeklyBand },
                { PeriodTypeBasis.Month, monthlyBand },
            };
        }

        /// <summary>Gets the PRSI class that this subclass is part of.</summary>
        public PrsiClass PrsiClass { get; set; }
        /// <summary>Gets the PRSI subclass's name or identifier.</summary>
        public string Name { get; set; }
        /// <summary>Gets the PRSI subclass's contribution rate information.</summary>
        public List<PrsiContributionRate> Rates { get; set; }
        /// <summary>
        /// When set, its first letter replaces PrsiClass's first letter in FullName.
        /// </summary>
        public PrsiClass? OverridingPrsiClass { get; set; }

        private readonly Dictionary<PeriodTypeBasis, Band> _bands = new Dictionary<PeriodTypeBasis, Band>();
        public Dictionary<PeriodType, decimal> AnomalyTest;

        public bool IsSkippedAsPrevious;

        public Band GetBand(PeriodTypeBasis periodTypeBasis) {
            return _bands[periodTypeBasis];
        }

        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employeeRates;
        /// <summary>
        /// The table is built on the first read that finds Rates non-null and is cached from then
        /// on. If Rates is null, the getter returns null without caching, so a later read tries
        /// again.
        /// </summary>
        public Dictionary<PeriodTypeBasis, List<ContributionRate>> EmployeeRates {
            get {
                if (_employeeRates == null) {
                    if (Rates == null)
                        return null;

                    _employeeRates = new Dictionary<PeriodTypeBasis, List<ContributionRate>> {
                        { PeriodTypeBasis.Week, new List<ContributionRate>() },
                        { PeriodTypeBasis.Month, new List<ContributionRate>() },
                    };

                    foreach (PrsiContributionRate rate in Rates) {
                        // Merges this rate into the previous entry when their employee rates are
                        // equal, stretching that entry's upper limit and exclusivity to this
                        // rate's band while keeping its lower limit. Example: weekly bands 0–100
                        // at 0, 100–200 at 4 and 200–300 at 4 give two entries, 0–100 at 0 and
                        // 100–300 at 4. Only the last entry is compared, so equal rates separated
                        // by a different one stay apart.
                        if (_employeeRates[PeriodTypeBasis.Week].Count > 0 &&
                            _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Rate == rate.EmployeeRate) {
                            _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Week].UpperLimit;
                            _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Week].IsUpperLimitExclusive;
                        } else {
                            // Clones the band because merging later mutates the stored band in
                            // place; without the clone, the source rate's own band would be
                            // widened.
                            _employeeRates[PeriodTypeBasis.Week].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Week].Clone(), rate.EmployeeRate));
                        }

                        // The monthly table repeats the same merge on each rate's monthly band;
                        // because the merge test depends only on the rate, both tables end with
                        // the same number of entries.
                        if (_employeeRates[PeriodTypeBasis.Month].Count > 0 &&
                            _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Rate == rate.EmployeeRate) {
                            _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Month].UpperLimit;
                            _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Month].IsUpperLimitExclusive;
                        } else {
                            _employeeRates[PeriodTypeBasis.Month].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Month].Clone(), rate.EmployeeRate));
                        }
                    }
                }

                return _employeeRates;
            }
        }

        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employerRates;
        /// <summary>
        /// Uses the same lazy build and merge as EmployeeRates, but compares each rate's
        /// EmployerRate, so this table can merge bands that the employee table keeps apart.
        /// </summary>
        public Dictionary<PeriodTypeBasis, List<ContributionRate>> EmployerRates {
            get {
                if (_employerRates == null) {
                    if (Rates == null)
                        return null;

                    _employerRates = new Dictionary<PeriodTypeBasis, List<ContributionRate>> {
                        { PeriodTypeBasis.Week, new List<ContributionRate>() },
                        { PeriodTypeBasis.Month, new List<ContributionRate>() },
                    };

                    foreach (PrsiContributionRate rate in Rates) {
                        if (_employerRates[PeriodTypeBasis.Week].Count > 0 &&
                            _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Rate == rate.EmployerRate) {
                            _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Week].UpperLimit;
                            _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Week].IsUpperLimitExclusive;
                        } else {
                            _employerRates[PeriodTypeBasis.Week].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Week].Clone(), rate.EmployerRate));
                        }

                        if (_employerRates[PeriodTypeBasis.Month].Count > 0 &&
                            _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Rate == rate.EmployerRate) {
                            _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Month].UpperLimit;
                            _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Month].IsUpperLimitExclusive;
                        } else {
                            _employerRates[PeriodTypeBasis.Month].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Month].Clone(), rate.EmployerRate));
                        }
                    }
                }

                return _employerRates;
            }
        }

        private string _fullName;
        /// <summary>
        /// Built once from the first letter of the effective class name plus Name; for example,
        /// class A_IsCommunityEmploymentParticipant with Name "1" gives "A1". Later changes to Name
        /// or either class are not reflected.
        /// </summary>
        public string FullName => _fullName ?? (_fullName = ((OverridingPrsiClass ?? PrsiClass).ToString()[0] + Name));
    }
}
