using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What an employee and its payslips share: name, works number, the National Insurance table
    /// and what it is discerned from, and the student loan settings. A setting changed on the employee while it has an open
    /// payslip is changed on that payslip (Employee's GetOverridingUpdateInfo).
    /// </summary>
    public interface IPayslipOrEmployee : IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate
    {
        string Title { get; }
        string Name { get; }
        string MiddleName { get; }
        string Surname { get; }
        string WorksNumber { get; }
        bool IsOpen { get; }
        NationalInsuranceAge NationalInsuranceAge { get; set; }
        NationalInsuranceCircumstance NationalInsuranceCircumstance { get; set; }
        NationalInsuranceLocation NationalInsuranceLocation { get; set; }
        NationalInsuranceTable NationalInsuranceTable { get; set; }
        StudentLoanPlan StudentLoanPlan { get; set; }
        DateTime? StudentLoanStartDate { get; set; }
        DateTime? StudentLoanStopDate { get; set; }
        PostgraduateLoanPlan PostgraduateLoanPlan { get; set; }
        DateTime? PostgraduateLoanStartDate { get; set; }
        DateTime? PostgraduateLoanStopDate { get; set; }
        decimal PreviousEmploymentCumulativePay { get; set; }
        decimal PreviousEmploymentCumulativeTax { get; set; }
    }
}
