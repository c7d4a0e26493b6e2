/*
 * Pairs one weekly band and one monthly band with an employee rate and an employer rate. After
 * construction, Bands holds exactly the Week and Month keys, storing the band objects passed in.
 */
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2014
{
    public class PrsiContributionRate
    {
        public Dictionary<PeriodTypeBasis, Band> Bands { get; set; }

        public decimal EmployeeRate { get; set; }

        public decimal EmployerRate { get; set; }

        public PrsiContributionRate(Band weeklyBand, Band monthlyBand, decimal employeeRate, decimal employerRate)
        {
            Bands = new Dictionary<PeriodTypeBasis, Band>
            {
                { PeriodTypeBasis.Week, weeklyBand },
                { PeriodTypeBasis.Month, monthlyBand }
            };
            EmployeeRate = employeeRate;
            EmployerRate = employerRate;
        }
    }
}
