using System;
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2012 {
    public static class Constants {
        public const string NameOfPayrollCalendar = "2012";
        public const string CurrencySymbol = "€";
        public const string CurrencyHundredthSymbol = "c";

        /// <summary>
        /// Start dates mark a half-open interval: the following calendar's start is excluded from
        /// this year.
        /// </summary>
        public static readonly DateTime StartOfPayrollCalendar = new DateTime(2012, 1, 1);
        public static readonly DateTime StartOfFollowingPayrollCalendar = new DateTime(2013, 1, 1);
        /// <summary>
        /// 2012 is a leap year, so this evaluates to 366.
        /// </summary>
        public static readonly int DaysInPayrollCalendar = StartOfFollowingPayrollCalendar.Subtract(
            StartOfPayrollCalendar).Days;

        public static class Paye {
            public static readonly decimal StandardRate = 0.20M;
            public static readonly decimal MarginalRate = 0.41M;
            public static readonly decimal ExemptionMarginalRate = 0.4M;

            /// <summary>
            /// Emergency credits scale the same way for Week and Fortnight (32 → 64). FourWeek is
            /// 127 rather than 4 × 32, and Month is 138.
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCredit = 
                new Dictionary<PeriodType, decimal> {
                    {PeriodType.Week, 32M}, {PeriodType.Fortnight, 64M}, {PeriodType.FourWeek, 127M}, 
                    {PeriodType.Month, 138M}
                };
            /// <summary>
            /// Pairs with EmergencyPayeCredit: gives how many periods of that type can receive the
            /// emergency credit.
            /// </summary>
            public static readonly Dictionary<PeriodType, int> EmergencyPayeCreditPeriodCount = 
                new Dictionary<PeriodType, int> {
                    { PeriodType.Week, 4 }, { PeriodType.Fortnight, 2 }, { PeriodType.FourWeek, 1 },
                    { PeriodType.Month, 1 }
                };

            /// <summary>
            /// Per-period cut-off figures scale with the period. Fortnight is twice Week and
            /// FourWeek is four times Week (631 → 1262 → 2524), while Month has its own value.
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCutOffPoint = 
                new Dictionary<PeriodType, decimal> {
                    {PeriodType.Week, 631M}, {PeriodType.Fortnight, 1262M}, 
                    {PeriodType.FourWeek, 2524M}, {PeriodType.Month, 2734M}
                };
            /// <summary>
            /// Pairs with EmergencyPayeCutOffPoint in the same way, giving how many periods that
            /// cut-off point applies to. Both dictionaries hold only these four PeriodType keys, so
            /// any other period type throws KeyNotFoundException on indexing.
            /// </summary>
            public static readonly Dictionary<PeriodType, int> EmergencyPayeCutOffPointPeriodCount = 
                new Dictionary<PeriodType, int> {
                    { PeriodType.Week, 8 }, { PeriodType.Fortnight, 4 }, { PeriodType.FourWeek, 2 },
                    { PeriodType.Month, 2 }
                };
        }
        
        public static class Prsi {
            public static readonly decimal ClassAWeeklyCutOffPoint = 127M;
            public static readonly decimal ClassAMonthlyCutOffPoint = 551M;
            public static readonly decimal ClassBWeeklyCutOffPoint = 26M;
            public static readonly decimal ClassBWeeklyCutOffPoint2 = 1443M;
            public static readonly decimal ClassBMonthlyCutOffPoint = 113M;
            public static readonly decimal ClassBMonthlyCutOffPoint2 = 6253M;

            // Structure of PRSI subclasses with rules and PRSI premium rates.
            public static readonly List<PrsiSubclass> Subclasses = new List<PrsiSubclass> {
                // Class A
                // Same as Class A,O below, but calculated as Class J.
                new PrsiSubclass (PrsiClass.A, "O", Band.ToEx(38M), Band.ToEx(165M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M),
                }) { OverridingPrsiClass = PrsiClass.J },
                // Class A,O on earnings between €38 and €352 per week (€165 to €1,525 per month)
                new PrsiSubclass(PrsiClass.A, "O", Band.FromTo(38M, 352M), 
                        Band.FromTo(165M, 1525M), new[] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.0425M),
                }),
                // Class A,X standard earnings up to AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A, "X", Band.FromExTo(352M, 356M),
                       Band.FromExTo(1525M, 1543M),
                       new[] {
                           new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.0425M),
                           new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0.0425M),
                       }) { 
                           // A,X uses anomaly limits equal to its own upper bounds (356 weekly,
                           // 1543 monthly). It is also flagged IsSkippedAsPrevious, so
                           // GetPreviousSubclass never returns it for the A,L entry that follows.
                           AnomalyTest = 
                               MakeAnomalyTest(356M, 1543M), IsSkippedAsPrevious = true
                           }, 
                // Class A,L standard earnings up to AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A, "L", Band.FromExTo(356M, 500M), 
                        Band.FromExTo(1543M, 2167M), 
                        new[] {
                            new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.1075M),
                            new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0.1075M),
                        }) {
                            AnomalyTest = MakeAnomalyTest(370M, 1602M)
                        },
                // Class A,1 standard earnings up to AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                    new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.1075M),
                    new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0.1075M),
                }),

                // Class A, Employer PRSI Scheme
                new PrsiSubclass (PrsiClass.A_IsEmployerPrsiScheme, "6", Band.To(352M), Band.To(1525M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0M),
                }),
                // Class A, Employer PRSI Scheme standard earnings up to AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "7", Band.FromExTo(352M, 500M), 
                        Band.FromExTo(1525M, 2167M), new[] {
                            new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0M),
                            new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0M),
                        }) {
                            AnomalyTest = MakeAnomalyTest(370M, 1602M)
                        },
                // Class A, Employer PRSI Scheme standard earnings up to AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "4", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                    new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0M),
                    new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0M),
                }),

                // Class A, Community employment participant
                new PrsiSubclass (PrsiClass.A_IsCommunityEmploymentParticipant, "8", Band.To(352M), Band.To(1525M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M),
                }),
                // Class A, Community employment participant standard earnings up to AMDR earnings not exceeding 
                // €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "9", Band.FromEx(352M), Band.FromEx(1525M), new[] {
                    new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.005M),
                    new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.04M, 0.005M),
                }) {
                    AnomalyTest = MakeAnomalyTest(370M, 1602M)
                },

                // Class J standard earnings up to and including €500 per week (€2,167 per month)
                new PrsiSubclass (PrsiClass.J, "O", Band.To(500M), Band.To(2167M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M),
                }),
                // Class J standard earnings over €500 per week (€2,167 per month)
                new PrsiSubclass (PrsiClass.J, "1", Band.FromEx(500M), Band.FromEx(2167M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M),
                }),
                // Class J for FÁS allowances
                new PrsiSubclass (PrsiClass.J_FásAllowance, "9", Band.All, Band.All, new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M),
                }),

                // Class K standard earnings up to and including €100 per week (€433 per month)
                // Calculated as Class M.
                new PrsiSubclass (PrsiClass.K, "", Band.To(100M), Band.To(433M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0M),
                }) { OverridingPrsiClass = PrsiClass.M },
                // Class K standard earnings over €100 per week (€433 per month)
                new PrsiSubclass (PrsiClass.K, "1", Band.FromEx(100M), Band.FromEx(433M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M),
                }) {
                    AnomalyTest = MakeAnomalyTest(108M, 468M)
                },

                // Class M no PRSI contribution payable 
                new PrsiSubclass (PrsiClass.M, "", Band.All, Band.All, new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0M),
                }),

                // Class B
                new PrsiSubclass (PrsiClass.B, "O", Band.To(352M), Band.To(1525M), new [] {
                     new PrsiContributionRate(Band.All, Band.All, 0M, 0.0201M),
                }),
                // Class B other earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.B, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), 
                        new[] {
                    new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0201M),
                    new PrsiContributionRate(Band.FromEx(26M), Band.FromEx(113M), 0.009M, 0.0201M),
                }) {
                    AnomalyTest = MakeAnomalyTest(358M, 1549M)
                },
                // Class B other earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.B, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                   new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0201M),
                   new PrsiContributionRate(Band.FromExTo(26M, 1443M), Band.FromExTo(113M, 6253M), 0.009M, 0.0201M),
                   new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.04M, 0.0201M),
                }),

                // Class C other earnings
                new PrsiSubclass (PrsiClass.C, "O", Band.To(352M), Band.To(1525M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.0185M),
                }),
                // Class C other earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.C, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), 
                        new[] {
                    new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0185M),
                    new PrsiContributionRate(Band.FromEx(26M), Band.FromEx(113M), 0.009M, 0.0185M),
                }) {
                    AnomalyTest = MakeAnomalyTest(358M, 1549M)
                },
                // Class C earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.C, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                   new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0185M),
                   new PrsiContributionRate(Band.FromExTo(26M, 1443M), Band.FromExTo(113M, 6253M), 0.009M, 0.0185M),
                   new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.04M, 0.0185M),
                }),

                // Class D other earnings
                new PrsiSubclass (PrsiClass.D, "O", Band.To(352M), Band.To(1525M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.0235M),
                }),
                // Class D other earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.D, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), 
                        new[] {
                    new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0235M),
                    new PrsiContributionRate(Band.FromEx(26M), Band.FromEx(113M), 0.009M, 0.0235M),
                }) {
                    AnomalyTest = MakeAnomalyTest(358M, 1549M)
                },
                // Class D earnings up to AMDR earnings not exceeding €26 per week (€113 per month)
                new PrsiSubclass(PrsiClass.D, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                   new PrsiContributionRate(Band.To(26M), Band.To(113M), 0M, 0.0235M),
                   new PrsiContributionRate(Band.FromExTo(26M, 1443M), Band.FromExTo(113M, 6253M), 0.009M, 0.0235M),
                   new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.04M, 0.0235M),
                }),

                // Class H AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.H, "O", Band.To(352M), Band.To(1525M), new[] {
                    new PrsiContributionRate(Band.All, Band.All, 0M, 0.1005M),
                }),
                // Class H AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.H, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] {
                    new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.1005M),
                    new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.039M, 0.1005M),
                }) {
                    AnomalyTest = MakeAnomalyTest(370M, 1600M)
                },
                // Class H AMDR earnings not exceeding €127 per week (€551 per month)
                new PrsiSubclass(PrsiClass.H, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                    new PrsiContributionRate(Band.To(127M), Band.To(551M), 0M, 0.1005M),
                    new PrsiContributionRate(Band.FromEx(127M), Band.FromEx(551M), 0.039M, 0.1005M),
                }),

                // Class S
                new PrsiSubclass (PrsiClass.S, "O", Band.To(500M), Band.To(2167M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M),
                }),
                // Class S
                new PrsiSubclass (PrsiClass.S, "1", Band.FromEx(500M), Band.FromEx(2167M), new [] {
                    new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M),
                }),
            };

            /// <summary>
            /// Builds per-period thresholds from a weekly and a monthly figure. Fortnight and
            /// four-week limits are multiples of the weekly one, and only the month takes its own
            /// value. For 370 and 1602 the result is Week 370, Fortnight 740, FourWeek 1480, Month
            /// 1602.
            /// </summary>
            static Dictionary<PeriodType, decimal> MakeAnomalyTest(decimal weeklyLimit, decimal monthlyLimit) {
                return new Dictionary<PeriodType, decimal> {
                    { PeriodType.Week, weeklyLimit },
                    { PeriodType.Fortnight, weeklyLimit * 2M },
                    { PeriodType.FourWeek, weeklyLimit * 4M },
                    { PeriodType.Month, monthlyLimit }
                };
            }

            /// <summary>
            /// Walks back through Subclasses to the entry declared just before prsiSubclass,
            /// passing over any entry flagged IsSkippedAsPrevious. For A,L this passes over A,X and
            /// returns the second A,O entry. The first entry has no predecessor and gives null. An
            /// instance not in the list gives IndexOf −1, which goes to Subclasses[-2] and throws.
            /// </summary>
            public static PrsiSubclass GetPreviousSubclass(PrsiSubclass prsiSubclass) {
                int index = Subclasses.IndexOf(prsiSubclass);
                // Reordering or inserting entries in Subclasses changes what this returns, so the
                // list order is itself a rule and not just a layout.
                PrsiSubclass previousClass = index == 0 ? null : Subclasses[index - 1];
                if (previousClass != null && previousClass.IsSkippedAsPrevious) {
                    // Recursion ends because each call moves at least one index earlier, and index
                    // 0 stops it with null.
                    return GetPreviousSubclass(previousClass);
                }
                return previousClass;
            }
        }
        
        public static class Usc {
            public static readonly decimal Rate1 = 0.02M;
            public static readonly decimal Rate2 = 0.04M; 
            public static readonly decimal MarginalRate = 0.07M;
            public static readonly decimal EmergencyRate = 0.07M;
            /// <summary>
            /// Annual bands: 2% up to 10036 and 4% from there to 16016, with MarginalRate on the
            /// rest.
            /// </summary>
            public static readonly decimal StandardAnnualCutOffPoint1 = 10036M;
            public static readonly decimal StandardAnnualCutOffPoint2 = 16016M;
        }

        public static class Prd {
            /// <summary>
            /// Bands step 0 → 5% → 10% at 15000, 20000 and 60000, with MarginalRate above the third
            /// point.
            /// </summary>
            public static readonly decimal AnnualCutOffPoint1 = 15000M;
            public static readonly decimal AnnualCutOffPoint2 = 20000M;
            public static readonly decimal AnnualCutOffPoint3 = 60000M;
            public static readonly decimal Rate1 = 0M;
            public static readonly decimal Rate2 = 0.05M;
            public static readonly decimal Rate3 = 0.10M;
            public static readonly decimal MarginalRate = 0.105M;
        }

        public static class Bik {
            public static readonly decimal AccommodationRate = 0.08M;
            public static readonly decimal FixedAssetsRate = 0.05M;
            public static readonly decimal VanRate = 0.05M;
            public static readonly decimal LoanRate = 0.125M;
            public static readonly decimal HomeRate = 0.05M;

            /// <summary>
            /// Keys are Band values, and the rate applies to the band containing the amount. The
            /// bands meet at each limit, with 24135 itself in the 0.30 band. Lookup has to test
            /// band membership, because a key is not matched by an amount.
            /// </summary>
            public static readonly Dictionary<Band, decimal> VehicleCashEquivalentRates = 
                new Dictionary<Band, decimal> {
                    {Band.To(24135), 0.30M},
                    {Band.FromExTo(24135, 32180), 0.24M},
                    {Band.FromExTo(32180, 40225), 0.18M},
                    {Band.FromExTo(40225, 48270), 0.12M},
                    {Band.FromEx(48270), 0.06M},
                };
            /// <summary>
            /// Same limits as VehicleCashEquivalentRates from 32180 upward. The two lowest tiers
            /// are merged at 0.24.
            /// </summary>
            public static readonly Dictionary<Band, decimal> ReducedVehicleCashEquivalentRates = 
                new Dictionary<Band, decimal> {
                    {Band.To(32180), 0.24M},
                    {Band.FromExTo(32180, 40225), 0.18M},
                    {Band.FromExTo(40225, 48270), 0.12M},
                    {Band.FromEx(48270), 0.06M},
                };
        }

        public static class Cwps {
            public static readonly DateTime FirstPaymentDate = new DateTime(2012, 1, 6);

            /// <summary>
            /// Rates are percentages written as whole numbers (26.63 means 26.63%), unlike the
            /// fractional rates elsewhere in this file. They must be divided by 100 before use.
            /// </summary>
            public static class BuildingContribution {
                // Pension Benefit
                public static readonly decimal PensionBenefitEmployerRate = 26.63M;
                // Death in Service Benefit
                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11M;
                // Sick Pay Benefit (1.27% employer and 0.63% employee)
                public static readonly decimal SickPayBenefitEmployerRate = 1.27M;
                // Labourers Health Trust 
                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00M;
                // Employer Benevolent fund (0.19%)
                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19M;
                // Employee Benevolent fund (0.5%)
                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00M;
                // Monitoring Agency (0.32% employer and employee)
                public static readonly decimal MonitoringAgencyEmployerRate = 0.32M;


                // Pension Benefit 
                public static readonly decimal PensionBenefitEmployeeRate = 17.76M;
                // Death in Service Benefit 
                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11M;
                // Sick Pay Benefit 
                public static readonly decimal SickPayBenefitEmployeeRate = 0.63M;
                // Labourers Health Trust 
                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00M;
                // Employer Benevolent fund 
                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00M;
                // Employee Benevolent fund (0.5%)
                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50M;
                // Monitoring Agency (0.32% employer and employee)
                public static readonly decimal MonitoringAgencyEmployeeRate = 0.32M;
            }

            public static class ElectricalContribution {
                // Pension Benefit
                public static readonly decimal PensionBenefitEmployerRate = 26.63M;
                // Death in Service Benefit
                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11M;
                // Sick Pay Benefit (1.27% employer and 0.63% employee)
                public static readonly decimal SickPayBenefitEmployerRate = 1.27M;
                // Labourers Health and Welfare Trust
                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00M;
                // Employer Benevolent fund (0.19%)
                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19M;
                // Employee Benevolent fund (0.5%)
                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00M;
                // E-Pace Registration Scheme Employer levy
                public static readonly decimal EpaceEmployerRate = 0.38M;

                // Pension Benefit
                public static readonly decimal PensionBenefitEmployeeRate = 17.76M;
                // Death in Service Benefit
                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11M;
                // Sick Pay Benefit (1.27% employer and 0.63% employee)
                public static readonly decimal SickPayBenefitEmployeeRate = 0.63M;
                // Labourers Health Trust 
                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00M;
                // Employer Benevolent fund (0.19%)
                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00M;
                // Employee Benevolent fund (0.5%)
                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50M;
                // E-Pace Registration Scheme Employee levy
                public static readonly decimal EpaceEmployeeRate = 0.38M;
            }
        }

        public static class Neci {
            public static readonly decimal Rate = 0.062M;
            /// <summary>
            /// Employer and employee shares split Rate in the ratio 0.037 : 0.025. 0.037 / 0.062 ≈
            /// 0.5968 and 0.025 / 0.062 ≈ 0.4032, so the two always sum to 1 and each is applied to
            /// Rate to get that party's contribution.
            /// </summary>
            public static readonly decimal EmployerRate = 0.5967741935483870967741935484M;
            public static readonly decimal EmployeeRate = 0.4032258064516129032258064516M;
            
            // Life Assurance Benefit (1.64% employer and employee)
            public static readonly decimal LifeAssuranceEmployerRate = 1.64M;
            // Income Protection Benefit (1.03% employer and employee)
            public static readonly decimal IncomeProtectionEmployerRate = 1.03M;
            // Short Term Accident and Sick Pay Benefit (1.25% employer and employee)
            public static readonly decimal ShortTermAccidentAndSickPayEmployerRate = 1.25M;
            // Administration  (1.72% employer and 1.22% employee)
            public static readonly decimal AdministrationEmployerRate = 1.72M;

            // Life Assurance Benefit (1.64%)
            public static readonly decimal LifeAssuranceEmployeeRate = 1.64M;
            // Income Protection Benefit (1.03%)
            public static readonly decimal IncomeProtectionEmployeeRate = 1.03M;
            // Short Term Accident and Sick Pay Benefit (1.25%)
            public static readonly decimal ShortTermAccidentAndSickPayEmployeeRate = 1.25M;
            // Administration (1.72% employer and 1.22% employee)
            public static readonly decimal AdministrationEmployeeRate = 1.22M;
        }

        public static class AnnualLeave {
            public static readonly decimal DefaultNumberOfDaysInYear = 20M;
            /// <summary>
            /// Approximately 20 / 12; the rounding means twelve months sum to 20.0004 days rather
            /// than exactly 20.
            /// </summary>
            public static readonly decimal DefaultNumberOfDaysInMonth = 1.6667M;
            public static readonly decimal DefaultNumberOfHoursInDay = 7.5M;
            /// <summary>
            /// Hours accrue at 8% of hours worked.
            /// </summary>
            public static readonly decimal HoursRatio = 0.08M;
            public static readonly decimal MonthlyEntitlementHours = 117M;
        }

        public static class AdoptionBenefit
        {
            public const int MinNumberOfWeeks = 1;
            /// <summary>
            /// Weeks are bounded inclusively from 1 to 40. NumberOfWeeksOfBenefit is a separate
            /// figure, so the upper bound must not be taken as the benefit length.
            /// </summary>
            public const int MaxNumberOfWeeks = 40;

            public const int NumberOfWeeksOfBenefit = 26;
        }

        public static class MaternityBenefit
        {
            public const int MinNumberOfWeeks = 1;
            /// <summary>
            /// Inclusive range of 1 to 42 weeks, with 26 of them counted as benefit weeks.
            /// </summary>
            public const int MaxNumberOfWeeks = 42;

            public const int NumberOfWeeksOfBenefit = 26;
        }
    }
}
