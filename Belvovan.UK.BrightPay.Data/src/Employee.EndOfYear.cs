using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.UK.GovTalk;
using Belvovan.UK.GovTalk.Definitions.Hmrc;
using Belvovan.UK.GovTalk.Definitions.Hmrc.Mov;
using Eoy = Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's forms before RTI: the end-of-year summary (P14) sent with the P35, and the P46
    /// of a starter without a form P45 (its statement, committed and sent flags, message and figures).
    /// </summary>
    public partial class Employee
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsP14Issued
        {
            get
            {
                return _IsP14Issued;
            }
            set
            {
                if (_IsP14Issued != value)
                {
                    ReportPropertyChanging("IsP14Issued");
                    _IsP14Issued = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsP14Issued");
                }
            }
        }
        private bool _IsP14Issued;

        /// <summary>
        /// The P46 statement the employee ticked: A, B or C.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string P46_Statement
        {
            get
            {
                return _P46_Statement;
            }
            set
            {
                if (_P46_Statement != value)
                {
                    ReportPropertyChanging("P46_Statement");
                    _P46_Statement = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("P46_Statement");
                }
            }
        }
        private string _P46_Statement;

        /// <summary>
        /// Whether the P46 is committed (with it the start date).
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsP46Flagged
        {
            get
            {
                return _IsP46Flagged;
            }
            set
            {
                if (_IsP46Flagged != value)
                {
                    ReportPropertyChanging("IsP46Flagged");
                    _IsP46Flagged = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsP46Flagged");
                }
            }
        }
        private bool _IsP46Flagged;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsP46Sent
        {
            get
            {
                return _IsP46Sent;
            }
            set
            {
                if (_IsP46Sent != value)
                {
                    ReportPropertyChanging("IsP46Sent");
                    _IsP46Sent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsP46Sent");
                }
            }
        }
        private bool _IsP46Sent;

        /// <summary>
        /// The closed payslip with the earliest period end, if any.
        /// </summary>
        public Payslip GetFirstClosedPayslip()
        {
            return GetClosedPayslips().FirstOrDefault();
        }

        /// <summary>
        /// A P14 is made for each employee with a closed payslip in the tax year.
        /// </summary>
        public bool IsP14Applicable()
        {
            return GetClosedPayslips().Any();
        }

        public void OnP14Sent()
        {
            IsP14Issued = true;
        }

        /// <summary>
        /// The P14 as its print template's field map reads it: employer, employee, the year's
        /// figures (P14_*, worked out again first unless isCalculated, as Employer.GetP35 has just
        /// done), the National Insurance of each table letter, the final tax code, the previous
        /// employment's pay and tax, and the dates of starting and leaving in the year.
        /// </summary>
        public Dictionary<string, object> GetP14(bool isCalculated)
        {
            if (!isCalculated)
            {
                CalculateP14Values();
            }

            Payslip last = GetMostRecentlyClosedPayslip();
            Dictionary<string, object> p14 = GetFormHeader();
            p14["StartDate"] = StartDate >= Constants.StartOfPayrollCalendar ? StartDate : null;
            p14["LeaveDate"] = LeaveDate;
            p14["TaxCode"] = last?.TaxCode ?? TaxCode;
            p14["IsWeek1Month1"] = last?.IsPeriodOneBasis ?? IsPeriodOneBasis;
            p14["PreviousEmploymentPay"] = last?.PreviousEmploymentCumulativePay ?? PreviousEmploymentCumulativePay;
            p14["PreviousEmploymentTax"] = last?.PreviousEmploymentCumulativeTax ?? PreviousEmploymentCumulativeTax;
            p14["ThisEmploymentPay"] = P14_TaxablePay;
            p14["ThisEmploymentTax"] = P14_Tax;
            p14["TotalNICs"] = P14_TotalNICs;
            p14["StudentLoanDeductions"] = P14_StudentLoan;
            p14["StatutorySickPay"] = P14_Ssp;
            p14["StatutoryMaternityPay"] = P14_Smp;
            p14["StatutoryPaternityPay"] = P14_Spp;
            p14["StatutoryAdoptionPay"] = P14_Sap;
            p14["StatutorySharedParentalPay"] = P14_Shpp;
            p14["NationalInsurance"] = GetNationalInsuranceTableSummaries().Select(e => new Dictionary<string, object>
            {
                { "Table", e.NationalInsuranceTable.ToString() },
                { "EarningsToLel", e.EarningsToLel },
                { "EarningsFromLelToPt", e.EarningsFromLelToPt },
                { "EarningsFromPtToUel", e.EarningsFromPtToUel },
                { "TotalContributions", e.EmployeeContribution + e.EmployerContribution },
                { "EmployeeContributions", e.EmployeeContribution }
            }).ToList();
            return p14;
        }

        /// <summary>
        /// The P14 (or amended P14) of the end-of-year message, from the year's figures (P14_*) as
        /// last worked out.
        /// </summary>
        internal T GetP14Structure<T>() where T : Eoy.P14, new()
        {
            Payslip last = GetMostRecentlyClosedPayslip();
            bool isWeek1Month1 = last?.IsPeriodOneBasis ?? IsPeriodOneBasis;
            var p14 = new T
            {
                DateOfBirth = DateOfBirth,
                Sex = GetGenderType(),
                Nino = NationalInsuranceNumber,
                WorksNumber = WorksNumber,
                Ssp = P14_Ssp,
                Smp = P14_Smp,
                Ospp = P14_Spp,
                Aspp = P14_Shpp,
                Sap = P14_Sap
            };
            FillName(p14.Name);
            FillAddress(p14.Address);

            foreach (PayslipNationalInsuranceTableSummary summary in GetNationalInsuranceTableSummaries())
            {
                p14.NationalInsuranceContributionsCollection.Add(new Eoy.NationalInsuranceContributions
                {
                    Table = summary.NationalInsuranceTable.ToString(),
                    Both = summary.EmployeeContribution + summary.EmployerContribution,
                    Emp = summary.EmployeeContribution,
                    Earn = { AtLel = summary.EarningsToLel, LelToPt = summary.EarningsFromLelToPt, PtToUap = summary.EarningsFromPtToUel, UapToUel = decimal.Zero }
                });
            }

            p14.PayAndTax.PrevEmp.TaxablePay = last?.PreviousEmploymentCumulativePay ?? PreviousEmploymentCumulativePay;
            p14.PayAndTax.PrevEmp.Tax = last?.PreviousEmploymentCumulativeTax ?? PreviousEmploymentCumulativeTax;
            Eoy.ThisEmp thisEmployment = p14.PayAndTax.ThisEmp;
            thisEmployment.TaxablePay = P14_TaxablePay;
            thisEmployment.Tax = P14_Tax;
            thisEmployment.Start = StartDate >= Constants.StartOfPayrollCalendar ? StartDate : null;
            thisEmployment.EndDate = LeaveDate;
            thisEmployment.StudentLoan = P14_StudentLoan;
            thisEmployment.WidOrph = decimal.Zero;
            thisEmployment.Code.Value = last?.TaxCode ?? TaxCode;
            thisEmployment.Code.W1M1Ind = !isWeek1Month1 ? null : PeriodType?.Basis == PeriodTypeBasis.Monthly ? "month" : "week";
            return p14;
        }

        /// <summary>
        /// The P46 as its print template's field map reads it: employer, employee, the statement, the
        /// start date, job title, tax code and basis, and whether student loan deductions are due.
        /// </summary>
        public Dictionary<string, object> GetP46()
        {
            Dictionary<string, object> p46 = GetFormHeader();
            p46["Statement"] = P46_Statement;
            p46["StartDate"] = StartDate;
            p46["JobTitle"] = JobTitle;
            p46["TaxCode"] = TaxCode;
            p46["IsWeek1Month1"] = IsPeriodOneBasis;
            p46["IsStudentLoanDeducted"] = StudentLoanPlan != StudentLoanPlan.NotApplicable;
            return p46;
        }

        /// <summary>
        /// The in-year message that sends the employee's P46, with the employer's HMRC credentials.
        /// </summary>
        public InYearMovementsHmrcMessage CreateP46Message()
        {
            Employer employer = Context.Employer;
            var message = new InYearMovementsHmrcMessage(employer.GetGovTalkSenderType(), employer.HmrcSenderId, employer.HmrcPassword, employer.EmployerPayeOfficeNumber, employer.EmployerPayeReferenceNumber, employer.Name);
            message.IRenvelope.IRheader.PeriodEnd = Constants.StartOfFollowingPayrollCalendar.AddDays(-1);

            var p46 = new P46
            {
                Statement = (P46Statement)Enum.Parse(typeof(P46Statement), P46_Statement),
                WorksNumber = WorksNumber,
                Nino = NationalInsuranceNumber,
                BirthDate = DateOfBirth,
                Gender = GetGenderType(),
                JobTitle = JobTitle,
                StartDate = StartDate,
                IsStudentLoan = StudentLoanPlan != StudentLoanPlan.NotApplicable ? true : (bool?)null,
                TaxCodeInUse = { Value = TaxCode, IsWeek1Month1 = IsPeriodOneBasis ? true : (bool?)null }
            };
            FillName(p46.Name);
            FillAddress(p46.Address);
            message.IRenvelope.InYearMovements.P46Collection.Add(p46);
            return message;
        }

        private GenderType? GetGenderType()
        {
            return Gender == Gender.Male ? GenderType.male : Gender == Gender.Female ? GenderType.female : (GenderType?)null;
        }

        private void FillName(Name name)
        {
            name.Title = Title;
            name.Forename = Name;
            name.MiddleName = MiddleName;
            name.Surname = Surname;
        }

        private void FillAddress(InternationalAddress address)
        {
            address.Line1 = AddressLine1;
            address.Line2 = AddressLine2;
            address.Line3 = AddressLine3;
            address.Line4 = AddressLine4;
            address.PostCode = PostCode;
        }
    }
}
