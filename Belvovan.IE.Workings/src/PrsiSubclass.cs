/*
 * Models a PRSI subclass: its class, name, weekly and monthly bands and an ordered list of rate
 * tiers. On first read, EmployeeRates and EmployerRates turn those tiers into per-basis lists,
 * merging neighbouring tiers whose rates match, and they cache the outcome. FullName is likewise
 * built once, from the class letter and the name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.Workings
{
    public enum PeriodTypeBasis
    {
        Week,
        Month
    }

    public class PrsiSubclass
    {
        private readonly Dictionary<PeriodTypeBasis, Band> _bands = new Dictionary<PeriodTypeBasis, Band>();
        public Dictionary<PeriodType, decimal> AnomalyTest;

        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employeeRates;
        private Dictionary<PeriodTypeBasis, List<ContributionRate>> _employerRates;
        
        private string _fullName;
        public bool IsSkippedAsPrevious;

        public PrsiSubclass(PrsiClass prsiClass, string name, Band weeklyBand, Band monthlyBand, params PrsiContributionRate[] rates)
        {
            PrsiClass = prsiClass;
            Name = name;
            // Tier order follows argument order, and that order drives the merging below.
            Rates = rates.ToList();
            _bands = new Dictionary<PeriodTypeBasis, Band>
            {
                { PeriodTypeBasis.Week, weeklyBand },
                { PeriodTypeBasis.Month, monthlyBand }
            };
        }

        public PrsiClass PrsiClass { get; set; }
        public string Name { get; set; }
        public bool IsPrsiCreditApplicable { get; set; }
        public List<PrsiContributionRate> Rates { get; set; }
        public PrsiClass? OverridingPrsiClass { get; set; }

		public Dictionary<PeriodTypeBasis, List<ContributionRate>> EmployeeRates
		{
			get
			{
				// The lists are built once, so later changes to Rates or its tiers do not reach a
				// list that is already cached.
				if (_employeeRates == null)
				{
                    if (Rates == null)
                    {
                        // A null Rates returns null without caching, so a later read tries again.
                        return null;
                    }
                    _employeeRates = new Dictionary<PeriodTypeBasis, List<ContributionRate>>
					{
						{ PeriodTypeBasis.Week, new List<ContributionRate>() },
						{ PeriodTypeBasis.Month, new List<ContributionRate>() }
					};
					// Each tier is compared only with the last entry built so far. For example,
					// weekly tiers 0–100, 100–200 and 200+ at rates 0, 0 and 0.04 give two
					// entries: the first band extended up to 200 at rate 0, then 200+ at 0.04.
					// Equal rates split by a different rate stay as separate entries.
					foreach (var rate in Rates)
					{
						if (_employeeRates[PeriodTypeBasis.Week].Count > 0 && _employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Rate == rate.EmployeeRate)
						{
							_employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.UpperLimit = rate.Bands[PeriodTypeBasis.Week].UpperLimit;
							_employeeRates[PeriodTypeBasis.Week][_employeeRates[PeriodTypeBasis.Week].Count - 1].Band.IsUpperLimitExclusive = rate.Bands[PeriodTypeBasis.Week].IsUpperLimitExclusive;
						}
						else
						{
							// A new entry holds the band from Clone(); later merges change that
							// entry's band, taking the upper limit and its exclusivity from the
							// merged tier.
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

		/// <summary>
		/// Built like EmployeeRates but from EmployerRate, so the same tiers can merge differently:
		/// employer rates 0.08, 0.11 and 0.11 collapse the last two tiers instead.
		/// </summary>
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

        public string FullName
		{
			get
			{
				// Only the first character of the class name is used, so class A with name 1 gives
				// A1; both names for enum value 2 start with A. OverridingPrsiClass wins when set,
				// but the cached result ignores later changes to it or to Name.
				return _fullName ??= (OverridingPrsiClass ?? PrsiClass).ToString()[0] + Name;
			}
        }

        public Band GetBand(PeriodTypeBasis periodTypeBasis)
        {
            return _bands[periodTypeBasis];
        }

        /// <summary>
        /// This anchored pattern accepts a whole full name: one class letter followed by one listed
        /// character, or M alone. For example, A1 matches and A2 does not.
        /// </summary>
        public static string RegularExpression = "^(A[1467890LX]|B[10X]|C[10X]|D[10X]|H[10X]|J[190]|K1|M|S[10])$";
    }
}
