namespace Belvovan.UK.Payroll._2016
{
    using System.Collections.Generic;
    using Belvovan.Utilities;

    /// <summary>
    /// Represents a band of National Insurance in the calculation context.
    /// </summary>
    internal class NicBand
    {
        /// <summary>
        /// Gets or sets the lower limit for this band.
        /// </summary>
        public decimal LowerLimit;

        /// <summary>
        /// Gets or sets the upper limit for this band.
        /// </summary>
        public decimal UpperLimit;

        /// <summary>
        /// Gets or sets a dictionary of the employee contribution rates.
        /// </summary>
        public Dictionary<NationalInsuranceTable, decimal> EmployeeContributionRates;

        /// <summary>
        /// Gets or sets a dictionary of the empoyer contribution rates
        /// </summary>
        public Dictionary<NationalInsuranceTable, decimal> EmployerContributionRates;

        /// <summary>
        /// Parameterless constructor that leaves every field at its default, so both rate
        /// dictionaries stay null until a caller assigns them.
        /// </summary>
        public NicBand()
        {
        }
    }
}
