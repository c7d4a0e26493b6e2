/*
 * One-off benefit data without dates, with flags for medical insurance and share-based
 * remuneration.
 */
namespace Belvovan.IE.Payroll._2012 {
    public interface IOneOffBenefit : IBenefit {
        decimal Value { get; }
        decimal EmployeeContribution { get; }
        string Description { get; }
        bool IsMedicalInsurance { get; }
        bool IsShareBasedRemuneration { get; }
    }
}
