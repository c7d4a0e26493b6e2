/*
 * Describes one PRSI subclass: its class, its name, the weekly and monthly bands that select it,
 * and an ordered list of contribution-rate steps. EmployeeRates and EmployerRates lazily turn
 * those steps into per-period lists of band-and-rate pairs, merging adjacent steps that share a
 * rate into one widened band. FullName combines the class letter with the subclass name. All three
 * results are cached on first read, so later changes to Rates, Name or OverridingPrsiClass are not
 * reflected in them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.Payroll._2013
{
    public class PrsiSubclass
    {
        private readonly Dictionary<PeriodTypeBasis, Band> _bands = new Dictionary<PeriodTypeBasis, Band>();

        public Dictionary<PeriodType, decimal> AnomalyTest;

        public bool IsSkippedAsPrevious;

        public PrsiSubclass(PrsiClass prsiClass, string name, Band weeklyBand, Band monthlyBand, params PrsiContributionRate[] rates)
        {
            PrsiClass = prsiClass;
            Name = name;
            // The params array is copied into a list, and calling with no rates gives an empty
            // list. EmployeeRates and EmployerRates then hold empty Week and Month lists.
            Rates = rates.ToList();
            _bands = new Dictionary<PeriodTypeBasis, Band>
            {
                { PeriodTypeBasis.Week, weeklyBand },
                { PeriodTypeBasis.Month, monthlyBand }
            };
        }

        public PrsiClass PrsiClass { get; set; }

        public string Name { get; set; }

        public List<PrsiContributionRate> Rates { get; set; }

        /// <summary>
        /// Anchored pattern for combined codes of the shape FullName builds, such as "A1", "BX",
        /// "K1" or a lone "M".
        /// </summary>
        public static string RegularExpression = "^(A[146789OLX]|B[1OX]|C[1OX]|D[1OX]|H[1OX]|J[19O]|K1|M|S[1O])$";

        /// <summary>
        /// When set, its first letter replaces that of PrsiClass in FullName, but only if set
        /// before FullName is first read.
        /// </summary>
        public PrsiClass? OverridingPrsiClass { get; set; }

        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employeeRates;

        public Dictionary<PeriodTypeBasis, List<ContributionRate>> EmployeeRates
        {
            get
            {
                if (_employeeRates == null)
                {
                    // A null Rates returns null without caching, so setting Rates later still lets
                    // the lists be built.
                    if (Rates == null)
                    {
                        return null;
                    }

                    _employeeRates = new Dictionary<PeriodTypeBasis, List<ContributionRate>>
                    {
                        { PeriodTypeBasis.Week, new List<ContributionRate>() },
                        { PeriodTypeBasis.Month, new List<ContributionRate>() }
                    };

                    // Each step is compared only with the last entry of each period list. If the
                    // employee rate is equal, that entry's band takes the step's upper limit and
                    // its exclusivity; otherwise a new entry starts with the band returned by
                    // Clone(). For example, weekly steps at rates 0, 0.04 and 0.04 give two
                    // entries, the second spanning from the second step's lower limit to the third
                    // step's upper limit. Equal rates separated by a different rate stay separate
                    // entries.
                    foreach (var rate in Rates)
                    {
                        if (_employeeRates[PeriodTypeBasis.Week].Count > 0 && _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Rate == rate.EmployeeRate)
                        {
                            _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Week].UpperLimit;
                            _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Week].IsUpperLimitExclusive;
                        }
                        else
                        {
                            _employeeRates[PeriodTypeBasis.Week].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Week].Clone(), rate.EmployeeRate));
                        }

                        if (_employeeRates[PeriodTypeBasis.Month].Count > 0 && _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Rate == rate.EmployeeRate)
                        {
                            _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Month].UpperLimit;
                            _employeeRates[PeriodTypeBasis.Month][_employeeRates[PeriodTypeBasis.Month].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Month].IsUpperLimitExclusive;
                        }
                        else
                        {
                            _employeeRates[PeriodTypeBasis.Month].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Month].Clone(), rate.EmployeeRate));
                        }
                    }
                }
                
                return _employeeRates;
            }
        }

        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employerRates;

        public Dictionary<PeriodTypeBasis, List<ContributionRate>> EmployerRates
        {
            get
            {
                if (_employerRates == null)
                {
                    if (Rates == null)
                    {
                        return null;
                    }

                    _employerRates = new Dictionary<PeriodTypeBasis, List<ContributionRate>>
                    {
                        { PeriodTypeBasis.Week, new List<ContributionRate>() },
                        { PeriodTypeBasis.Month, new List<ContributionRate>() }
                    };

                    // Merges on EmployerRate instead, independently of the employee lists. So
                    // employee rates 0 and 0.04 with employer rates 0.085 and 0.085 give two
                    // employee entries but one employer entry.
                    foreach (var rate in Rates)
                    {
                        if (_employerRates[PeriodTypeBasis.Week].Count > 0 && _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Rate == rate.EmployerRate)
                        {
                            _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Week].UpperLimit;      
                            _employerRates[PeriodTypeBasis.Week][_employerRates[PeriodTypeBasis.Week].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Week].IsUpperLimitExclusive;
                        }
                        else
                        {
                            _employerRates[PeriodTypeBasis.Week].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Week].Clone(), rate.EmployerRate)); 
                        }

                        if (_employerRates[PeriodTypeBasis.Month].Count > 0 && _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Rate == rate.EmployerRate)
                        {
                            _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Month].UpperLimit;
                            _employerRates[PeriodTypeBasis.Month][_employerRates[PeriodTypeBasis.Month].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Month].IsUpperLimitExclusive;
                        }
                        else
                        {
                            _employerRates[PeriodTypeBasis.Month].Add(new ContributionRate(rate.Bands[PeriodTypeBasis.Month].Clone(), rate.EmployerRate));
                        }
                    }
                }
                
                return _employerRates;
            }
        }

        private string _fullName;

        public string FullName
        {
            get
            {
                // Takes the first character of the enum name of OverridingPrsiClass, or of
                // PrsiClass when no override is set, and appends Name. A class whose name starts
                // with "A" and the name "1" give "A1".
                return _fullName ?? (_fullName = ((OverridingPrsiClass ?? PrsiClass).ToString())[0] + Name);
            }
        }

        public Band GetBand(PeriodTypeBasis periodTypeBasis)
        {
            // Only the Week and Month keys exist, so any other PeriodTypeBasis throws
            // KeyNotFoundException.
            return _bands[periodTypeBasis];
        }
    }
}
