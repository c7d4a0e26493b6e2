/*
 * A common view over a payslip and an employee. It covers names, identifiers, tax statuses,
 * previous-employment totals and the Cso fields, plus the context, departments and rates from the
 * interfaces it extends.
 */
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// It extends the Belvovan.IE.Workings interface of the same name, so the fully qualified name
    /// is needed to tell the two apart.
    /// </summary>
    public interface IPayslipOrEmployee : IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate,
        IEntityWithDailyRate, Belvovan.IE.Workings.IPayslipOrEmployee
    {
        string Name { get; }
        string MiddleName { get; }
        string Surname { get; }
        string Title { get; }
        string WorksNumber { get; }
        string PpsNumber { get; }
        CalculationBasis CalculationBasis { get; set; }
        PayeStatus PayeStatus { get; set; }
        UscStatus UscStatus { get; set; }
        PrsiStatus PrsiStatus { get; set; }
        PrsiType PrsiType { get; set; }
        PeriodType PeriodType { get; }
        decimal AnnualLpt { get; set; }
        AscCalculationMethod AscCalculationMethod { get; set; }
        /// <summary>
        /// Previous-employment figures come in pairs, a pay amount and a deducted amount, for each
        /// of Paye, Usc and Asc.
        /// </summary>
        decimal PreviousEmploymentPayeablePay { get; set; }
        decimal PreviousEmploymentPaye { get; set; }
        decimal PreviousEmploymentUscablePay { get; set; }
        decimal PreviousEmploymentUsc { get; set; }
        decimal PreviousEmploymentAscablePay { get; set; }
        decimal PreviousEmploymentAsc { get; set; }
        decimal PreviousEmploymentSspAllowedDays { get; set; }
        int PreviousEmploymentEmergencyWeeks { get; set; }
        /// <summary>
        /// CsoJobType and CsoRole are nullable, so null can mean not set. Neither enum has a member
        /// at 0.
        /// </summary>
        CsoJobType? CsoJobType { get; set; }
        CsoRole? CsoRole { get; set; }
        decimal CsoHoursPerWeek { get; set; }
        bool CsoIsMinimumWage { get; set; }
        bool CsoIsExcluded { get; set; }
        bool IsOpen { get; }
    }
}
