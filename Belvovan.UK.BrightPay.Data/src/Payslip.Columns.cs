/*
 * Builds, once per process, the table of payslip columns that can be shown, each entry naming a
 * payslip member, its display labels and, for some, a data type and relative width. GetColumns
 * fills a new list on the first call, stores it in the static _columns field and hands back that
 * same list on every later call. The first seven entries are descriptive fields and flags. Then
 * come 30 pay figures for the current period, followed by the same 30 figures again with names
 * prefixed by "PreviousPayslip." for the previous period.
 */
using System;
using System.Collections.Generic;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Payslip : IAssessmentPayslip, IHasCollectionTracking, IStatement, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithDailyRate, IEntityWithHourlyRate, IBankPayment, IDirectorPayslip, Belvovan.UK.Workings.IPayslip, IPayslipOrEmployee, IPrimaryReportRecordSource, IReportRecordSource, IEmployeeItem, IPayeeItem, ICloudPayslip
    {
        /// <summary>
        /// Get a list of the columns
        /// </summary>
        public static List<ColumnData> GetColumns()
        {
            // Reads the cached list. A non-null value means an earlier call already built it, so
            // the whole build block is skipped.
            List<ColumnData> list = _columns;
            if(list == null)
            {
                // The list is filled in a local variable and assigned to _columns only once every
                // entry has been added, so the field holds either null or the finished list.
                list = new List<ColumnData>();
                // The descriptive columns pass an explicit ColumnDataType and a width in star
                // form. "0.6*" is three fifths of the "1*" given to department and payment method,
                // so the short codes get narrower columns.
                list.Add(new ColumnData("TaxCode", ColumnDataType.Character, "Tax code") { Width = "0.6*" });
                list.Add(new ColumnData("NationalInsuranceTableName", ColumnDataType.Character, "NI table") { Width = "0.6*" });
                list.Add(new ColumnData("PrimaryDepartmentName", ColumnDataType.Character, "Department") { Width = "1*" });
                list.Add(new ColumnData("PaymentMethodName", ColumnDataType.Character, "Payment method") { Width = "1*" });
                // Each Boolean column carries a second, shorter label ("Director" after "Is a
                // director"), in the same way the money columns below pair a full label with an
                // abbreviation.
                list.Add(new ColumnData("IsDirector", ColumnDataType.Boolean, "Is a director", "Director") { Width = "0.8*" });
                list.Add(new ColumnData("IsStarter", ColumnDataType.Boolean, "Is a starter", "Starter") { Width = "0.8*" });
                list.Add(new ColumnData("IsLeaver", ColumnDataType.Boolean, "Is a leaver", "Leaver") { Width = "0.8*" });

                // From here the money columns use the overload without a ColumnDataType and
                // without a Width, so their type and width are whatever ColumnData sets for that
                // constructor.
                list.Add(new ColumnData("SumOfPayments", "Total basic pay", "Basic pay"));
                // Hours and days are the only figures in this block marked as Number and given a
                // width. This sets them apart from the money amounts around them.
                list.Add(new ColumnData("TotalHoursWorked", ColumnDataType.Number, "Total hours worked", "Hours") { Width = "0.6*" });
                list.Add(new ColumnData("TotalDaysWorked", ColumnDataType.Number, "Total days worked", "Days") { Width = "0.6*" });

                list.Add(new ColumnData("BenefitsCashEquivalentForFps", "Taxable benefits", "Benefits"));

                // Seven separate statutory payments are listed, each abbreviated in its short
                // label (SSP, SMP, SPP, SAP, ShPP, SPBP, SNCP). They are followed by their total.
                list.Add(new ColumnData("StatutorySickPay", "Statutory Sick Pay", "SSP"));
                list.Add(new ColumnData("StatutoryMaternityPay", "Statutory Maternity Pay", "SMP"));
                list.Add(new ColumnData("StatutoryPaternityPay", "Statutory Paternity Pay", "SPP"));
                list.Add(new ColumnData("StatutoryAdoptionPay", "Statutory Adoption Pay", "SAP"));
                list.Add(new ColumnData("StatutorySharedParentalPay", "Statutory Shared Parental Pay", "ShPP"));
                list.Add(new ColumnData("StatutoryParentalBereavementPay", "Statutory Parental Bereavement Pay", "SPBP"));
                list.Add(new ColumnData("StatutoryNeonatalCarePay", "Statutory Neonatal Care Pay", "SNCP"));
                list.Add(new ColumnData("SumOfStatutoryPay", "Total Statutory Pay", "Statutory pay"));

                // Where the label is already short, only one label is passed.
                list.Add(new ColumnData("GrossPay", "Gross pay"));
                list.Add(new ColumnData("TaxablePayForFps", "Taxable pay"));
                list.Add(new ColumnData("Tax", "Tax"));

                list.Add(new ColumnData("NicablePay", "NIC-able pay"));
                // The member shown as employee NI contributions is the one whose name says it is
                // net of any refund, not a raw contribution figure.
                list.Add(new ColumnData("EmployeeNIContributionMinusRefund", "Employee NI contributions", "Employee NIC"));
                list.Add(new ColumnData("EmployerNIContribution", "Employer NI contributions", "Employer NIC"));
                list.Add(new ColumnData("EmployerNIClass1aContribution", "Employer NI contributions (Class 1A)", "Employer NIC (Class 1A)"));

                list.Add(new ColumnData("StudentLoanDeduction", "Student Loan deduction", "Student Loan"));
                list.Add(new ColumnData("PostgraduateLoanDeduction", "Postgraduate Loan deduction", "Postgraduate Loan"));
                list.Add(new ColumnData("SumOfAttachmentOrderDeductions", "Total Attachment Order deductions", "Attachments"));

                list.Add(new ColumnData("NetPay", "Net pay"));

                // Pensionable pay and pension are listed for the employee and then for the
                // employer, before the combined TotalPension column.
                list.Add(new ColumnData("EmployeePensionablePay", "Employee pensionable pay"));
                list.Add(new ColumnData("TotalEmployeePension", "Employee pension"));

                list.Add(new ColumnData("EmployerPensionablePay", "Employer pensionable pay"));
                list.Add(new ColumnData("TotalEmployerPension", "Employer pension"));

                list.Add(new ColumnData("TotalPension", "Total pension"));

                // The member named Pay is the one labelled as take-home pay, which is distinct
                // from the NetPay column above it.
                list.Add(new ColumnData("Pay", "Take-home pay"));

                list.Add(new ColumnData("CostToEmployer", "Cost to employer"));

                //Previous payslip

                list.Add(new ColumnData("PreviousPayslip.SumOfPayments", "Total basic pay in previous period", "Basic pay in previous period"));
                // The previous-period block mirrors the current-period columns in the same order,
                // from SumOfPayments to CostToEmployer. Each dotted name reaches the same member
                // through PreviousPayslip, and each label adds "in previous period". A column
                // added above needs its twin here to keep the two blocks aligned.
                list.Add(new ColumnData("PreviousPayslip.TotalHoursWorked", ColumnDataType.Number, "Total hours worked in previous period", "Hours in previous period") { Width = "0.6*" });
                list.Add(new ColumnData("PreviousPayslip.TotalDaysWorked", ColumnDataType.Number, "Total days worked in previous period", "Days in previous period") { Width = "0.6*" });

                list.Add(new ColumnData("PreviousPayslip.BenefitsCashEquivalentForFps", "Taxable benefits in previous period", "Benefits in previous period"));

                list.Add(new ColumnData("PreviousPayslip.StatutorySickPay", "Statutory Sick Pay in previous period", "SSP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutoryMaternityPay", "Statutory Maternity Pay in previous period", "SMP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutoryPaternityPay", "Statutory Paternity Pay in previous period", "SPP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutoryAdoptionPay", "Statutory Adoption Pay in previous period", "SAP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutorySharedParentalPay", "Statutory Shared Parental Pay in previous period", "ShPP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutoryParentalBereavementPay", "Statutory Parental Bereavement Pay in previous period", "SPBP in previous period"));
                list.Add(new ColumnData("PreviousPayslip.StatutoryNeonatalCarePay", "Statutory Neonatal Care Pay in previous period", "SNCP in previous period"));
                // As in the current block, the total of statutory pay follows its seven parts.
                list.Add(new ColumnData("PreviousPayslip.SumOfStatutoryPay", "Total Statutory Pay in previous period", "Statutory pay in previous period"));

                list.Add(new ColumnData("PreviousPayslip.GrossPay", "Gross pay in previous period"));
                list.Add(new ColumnData("PreviousPayslip.TaxablePayForFps", "Taxable pay in previous period"));
                list.Add(new ColumnData("PreviousPayslip.Tax", "Tax in previous period"));

                list.Add(new ColumnData("PreviousPayslip.NicablePay", "NIC-able pay in previous period"));
                list.Add(new ColumnData("PreviousPayslip.EmployeeNIContributionMinusRefund", "Employee NI contributions in previous period", "Employee NIC in previous period"));
                list.Add(new ColumnData("PreviousPayslip.EmployerNIContribution", "Employer NI contributions in previous period", "Employer NIC in previous period"));
                // The Class 1A employer contribution is kept as a separate column here too.
                list.Add(new ColumnData("PreviousPayslip.EmployerNIClass1aContribution", "Employer NI contributions (Class 1A) in previous period", "Employer NIC (Class 1A) in previous period"));

                list.Add(new ColumnData("PreviousPayslip.StudentLoanDeduction", "Student Loan deduction in previous period", "Student Loan in previous period"));
                list.Add(new ColumnData("PreviousPayslip.PostgraduateLoanDeduction", "Postgraduate Loan deduction in previous period", "Postgraduate Loan in previous period"));
                list.Add(new ColumnData("PreviousPayslip.SumOfAttachmentOrderDeductions", "Total Attachment Order deductions in previous period", "Attachments in previous period"));

                list.Add(new ColumnData("PreviousPayslip.NetPay", "Net pay in previous period"));

                list.Add(new ColumnData("PreviousPayslip.EmployeePensionablePay", "Employee pensionable pay in previous period"));
                list.Add(new ColumnData("PreviousPayslip.TotalEmployeePension", "Employee pension in previous period"));

                list.Add(new ColumnData("PreviousPayslip.EmployerPensionablePay", "Employer pensionable pay in previous period"));
                list.Add(new ColumnData("PreviousPayslip.TotalEmployerPension", "Employer pension in previous period"));

                list.Add(new ColumnData("PreviousPayslip.TotalPension", "Total pension in previous period"));

                list.Add(new ColumnData("PreviousPayslip.Pay", "Take-home pay in previous period"));

                // This is the last of the 67 entries: 7 descriptive columns plus 30 figures for
                // each of the two periods.
                list.Add(new ColumnData("PreviousPayslip.CostToEmployer", "Cost to employer in previous period"));

                // Caches the finished list so the build runs only on the first call that finds the
                // field null.
                _columns = list;
            }
            // Later callers get the same list instance, not a copy. Adding, removing or editing
            // entries through the returned list changes what every later call sees.
            return list;
        }
    }
}
