/*
 * Holds the figures for one return. Most categories pair a money amount with a count of employees.
 * Every member is a public settable property with no checks or defaults beyond zero, so callers
 * must fill in each value they need.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public class P35Lf
    {
        /// <summary>
        /// Each "NumberOfEmployees" property counts the employees behind the amount property that
        /// follows it.
        /// </summary>
        public int ParkingLevyNumberOfEmployees { get; set; }
        public decimal ParkingLevy { get; set; }
        public decimal TaxableBenefits { get; set; }
        public decimal MedicalBenefits { get; set; }
        public int MedicalBenefitsNumberOfEmployees { get; set; }
        public decimal MedicalBenefitsEligibleForTaxRelief { get; set; }
        public decimal MedicalBenefitsEligibleForTaxReliefNumberOfEmployees { get; set; }
        public int ShareBasedRemunerationNumberOfEmployees { get; set; }
        public decimal ShareBasedRemuneration { get; set; }
        public int RbsNumberOfEmployees { get; set; }
        public decimal Rbs { get; set; }
        public decimal EmployerRbsNumberOfEmployees { get; set; }
        public decimal EmployerRbs { get; set; }
        public int PrsaNumberOfEmployees { get; set; }
        public decimal Prsa { get; set; }
        public decimal EmployerPrsaNumberOfEmployees { get; set; }
        public decimal EmployerPrsa { get; set; }
        public int RacNumberOfEmployees { get; set; }
        public decimal Rac { get; set; }
    }
}
