using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.UK.GovTalk;
using Belvovan.UK.GovTalk.Definitions;
using Belvovan.UK.GovTalk.Definitions.Hmrc;
using Eoy = Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The end-of-year return before RTI (P35 and P14s): the employer's contracted-out number, what
    /// has been sent of the return, its figures and the message that sends it.
    /// </summary>
    public partial class Employer
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployerContractedOutNumber
        {
            get
            {
                return _EmployerContractedOutNumber;
            }
            set
            {
                if (_EmployerContractedOutNumber != value)
                {
                    ReportPropertyChanging("EmployerContractedOutNumber");
                    _EmployerContractedOutNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerContractedOutNumber");
                }
            }
        }
        private string _EmployerContractedOutNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsP35Sent
        {
            get
            {
                return _IsP35Sent;
            }
            set
            {
                if (_IsP35Sent != value)
                {
                    ReportPropertyChanging("IsP35Sent");
                    _IsP35Sent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsP35Sent");
                }
            }
        }
        private bool _IsP35Sent;

        /// <summary>
        /// The P14 parts sent so far; the P35 part that ends the return counts them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int NumberOfP14PartsSent
        {
            get
            {
                return _NumberOfP14PartsSent;
            }
            set
            {
                if (_NumberOfP14PartsSent != value)
                {
                    ReportPropertyChanging("NumberOfP14PartsSent");
                    _NumberOfP14PartsSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfP14PartsSent");
                }
            }
        }
        private int _NumberOfP14PartsSent;

        /// <summary>
        /// Whether a contracted-out National Insurance table was used, so that the P35 must carry the
        /// contracted-out number (set by the P35 screen from the closed payslips).
        /// </summary>
        public bool IsEmployerContractedOutNumberRequired { get; set; }

        public void OnP35Sent()
        {
            IsP35Sent = true;
        }

        public void OnP14PartSent()
        {
            NumberOfP14PartsSent++;
        }

        /// <summary>
        /// The sender type of the HMRC credentials as the GovTalk messages name it; null when none is
        /// chosen, so that the submission asks for it.
        /// </summary>
        internal SenderType? GetGovTalkSenderType()
        {
            return Enum.IsDefined(typeof(HmrcSenderType), HmrcSenderType) ? (SenderType)Enum.Parse(typeof(SenderType), HmrcSenderType.ToString()) : (SenderType?)null;
        }

        /// <summary>
        /// The P35 of the tax year: the P14 figures of every employee a P14 is made for (worked out
        /// again from the closed payslips) and the year's HMRC payments.
        /// </summary>
        public P35 GetP35(Entities context)
        {
            List<Employee> employees = context.Employees.ToList().Where(e => e.IsP14Applicable()).OrderBy(e => e.Surname).ThenBy(e => e.Name).ToList();
            employees.ForEach(e => e.CalculateP14Values());
            List<HmrcPayment> payments = context.HmrcPayments.ToList();

            return new P35
            {
                TaxYearEnding = Constants.StartOfFollowingPayrollCalendar.Year,
                EmployerName = Name,
                EmployerPayeOfficeNumber = EmployerPayeOfficeNumber,
                EmployerPayeReferenceNumber = EmployerPayeReferenceNumber,
                EmployerContractedOutNumber = EmployerContractedOutNumber,
                Employees = employees.Select(e => new Dictionary<string, object> { { "Name", e.FullName }, { "NationalInsuranceNumber", e.NationalInsuranceNumber }, { "TotalNICs", e.P14_TotalNICs }, { "Tax", e.P14_Tax } }).ToList(),
                TotalNic = employees.Sum(e => e.P14_TotalNICs),
                StatutoryPaymentsFunding = payments.Sum(e => e.StatutoryPayAidReceived),
                Smp = payments.Sum(e => e.TotalStatutoryMaternityPayRecovered),
                SmpCompensation = payments.Sum(e => e.TotalStatutoryMaternityPayNicCompensation),
                Ospp = payments.Sum(e => e.TotalStatutoryPaternityPayRecovered),
                OsppCompensation = payments.Sum(e => e.TotalStatutoryPaternityPayNicCompensation),
                Aspp = payments.Sum(e => e.TotalStatutorySharedParentalPayRecovered),
                AsppCompensation = payments.Sum(e => e.TotalStatutorySharedParentalPayNicCompensation),
                Sap = payments.Sum(e => e.TotalStatutoryAdoptionPayRecovered),
                SapCompensation = payments.Sum(e => e.TotalStatutoryAdoptionPayNicCompensation),
                P14Tax = employees.Sum(e => e.P14_Tax),
                TaxAdvance = payments.Sum(e => e.TaxRefundReceived),
                StudentLoan = employees.Sum(e => e.P14_StudentLoan),
                SubcontractorTax = payments.Sum(e => e.GrossCisDeduction),
                TotalPaid = payments.Sum(e => e.AmountPaid),
                CisDeductions = payments.Sum(e => e.DeductionsFromSubcontractors)
            };
        }

        /// <summary>
        /// The end-of-year message of the type given: the P35 (or amended P35), the P14s (or amended
        /// P14s) of the employees given, else of every employee a P14 is made for, and for a part
        /// its totals and the identifier that joins the parts of the return.
        /// </summary>
        public EndOfYearHmrcMessage CreateEndOfYearMessage(Entities context, EndOfYearSubmissionType type, IEnumerable<Employee> employees)
        {
            bool isAmended = type == EndOfYearSubmissionType.AmendedP35AndP14s || type == EndOfYearSubmissionType.AmendedP35Only || type == EndOfYearSubmissionType.AmendedP14Only;
            bool isP35Included = type != EndOfYearSubmissionType.P14Only && type != EndOfYearSubmissionType.AmendedP14Only;
            bool isP14Included = type != EndOfYearSubmissionType.P35Only && type != EndOfYearSubmissionType.AmendedP35Only;
            P35 p35 = GetP35(context);
            List<Employee> p14Employees = (employees ?? context.Employees.ToList().Where(e => e.IsP14Applicable())).ToList();

            var message = new EndOfYearHmrcMessage(GetGovTalkSenderType(), HmrcSenderId, HmrcPassword, EmployerPayeOfficeNumber, EmployerPayeReferenceNumber);
            message.IRenvelope.IRheader.PeriodEnd = Constants.StartOfFollowingPayrollCalendar.AddDays(-1);

            Eoy.EndOfYearReturn endOfYearReturn = message.IRenvelope.EndOfYearReturn;
            endOfYearReturn.ReturnType = isAmended ? Eoy.ReturnType.amended : Eoy.ReturnType.original;
            endOfYearReturn.SubmissionType = isP35Included && isP14Included ? Eoy.SubmissionType.complete : isP35Included ? Eoy.SubmissionType.P35Part : Eoy.SubmissionType.P14Part;
            endOfYearReturn.P14Count = isP14Included ? p14Employees.Count : p35.Employees.Count;

            if (endOfYearReturn.SubmissionType != Eoy.SubmissionType.complete)
            {
                endOfYearReturn.UniqueID = Guid.Replace("-", string.Empty).Substring(0, 12);
            }

            if (isP35Included)
            {
                FillP35(isAmended ? endOfYearReturn.P35Amended : endOfYearReturn.P35, p35, context);
            }

            if (!isP14Included)
            {
                endOfYearReturn.NumberOfParts = NumberOfP14PartsSent + 1;
                return message;
            }

            foreach (Employee employee in p14Employees)
            {
                employee.CalculateP14Values();
                if (isAmended)
                {
                    endOfYearReturn.P14AmendedCollection.Add(employee.GetP14Structure<Eoy.P14Amended>());
                }
                else
                {
                    endOfYearReturn.P14Collection.Add(employee.GetP14Structure<Eoy.P14>());
                }
            }

            if (!isP35Included)
            {
                Eoy.PartTotals totals = isAmended ? endOfYearReturn.PartTotalsAmended : endOfYearReturn.PartTotals;
                totals.P14Count = p14Employees.Count;
                totals.TotalContributions = p14Employees.Sum(e => e.P14_TotalNICs);
                totals.TotalTax = p14Employees.Sum(e => e.P14_Tax);
                totals.TotalSSP = p14Employees.Sum(e => e.P14_Ssp);
                totals.TotalSMP = p14Employees.Sum(e => e.P14_Smp);
                totals.TotalOSPP = p14Employees.Sum(e => e.P14_Spp);
                totals.TotalASPP = p14Employees.Sum(e => e.P14_Shpp);
                totals.TotalSAP = p14Employees.Sum(e => e.P14_Sap);
                totals.TotalStudentLoanDeductions = p14Employees.Sum(e => e.P14_StudentLoan);
            }

            return message;
        }

        /// <summary>
        /// The P35's employer details, check list (answered from the file: expenses and benefits are
        /// those reported on P11Ds), declarations and summary.
        /// </summary>
        private static void FillP35(Eoy.P35 target, P35 p35, Entities context)
        {
            bool isP11DDue = context.Employees.ToList().Any(e => e.IsP11DApplicable(true));

            target.EmployerDetails.EmployerName = p35.EmployerName;
            target.EmployerDetails.Econ = string.IsNullOrEmpty(p35.EmployerContractedOutNumber) ? null : p35.EmployerContractedOutNumber;

            target.CheckList.CompletedEndOfYearSummary = YesNoType.yes;
            target.CheckList.FreeOfTaxPayments = YesNoType.no;
            target.CheckList.ExpensesOrBenefits = isP11DDue ? YesNoType.yes : YesNoType.no;
            target.CheckList.EmployeesOutOfUK.Value = YesNoType.no;
            target.CheckList.EmployeesPayToThirdParty.Value = YesNoType.no;
            target.CheckList.ServicePayments.Value = YesNoType.no;

            target.Declarations.P14Declaration = YesType.yes;
            target.Declarations.P38Adeclaration = Eoy.AreDueOrAreNotDue.AreNotDue;
            target.Declarations.P11Ddeclaration = isP11DDue ? Eoy.AreDueOrAreNotDue.AreDue : Eoy.AreDueOrAreNotDue.AreNotDue;

            Eoy.P35NationalInsuranceContributions nic = target.Summary.NationalInsuranceContributions;
            nic.TotalNic = p35.TotalNic;
            nic.SspSmpOsppAsppAndSapFunding = p35.StatutoryPaymentsFunding;
            nic.Ssp = decimal.Zero;
            nic.Smp = p35.Smp;
            nic.SmpCompensation = p35.SmpCompensation;
            nic.Ospp = p35.Ospp;
            nic.OsppCompensation = p35.OsppCompensation;
            nic.Aspp = p35.Aspp;
            nic.AsppCompensation = p35.AsppCompensation;
            nic.Sap = p35.Sap;
            nic.SapCompensation = p35.SapCompensation;

            target.Summary.Paye.P14Tax = p35.P14Tax;
            target.Summary.Paye.TaxAdvance = p35.TaxAdvance;
            target.Summary.Paye.TotalTax = p35.TotalTax;

            Eoy.CombinedAmounts amounts = target.Summary.CombinedAmounts;
            amounts.TotalTaxAndNic = p35.TotalTaxAndNic;
            amounts.StudentLoan = p35.StudentLoan;
            amounts.TotalNICsTaxAndStudentLoan = p35.TotalNicsTaxAndStudentLoan;
            amounts.NetStatutoryPaymentsRecovered = p35.NetStatutoryPaymentsRecovered;
            amounts.CombinedLessStatutoryRecovered = p35.CombinedLessStatutoryRecovered;
            amounts.SubcontractorTax = p35.SubcontractorTax;
            amounts.TotalPayable = p35.TotalPayable;
            amounts.TotalPaid = p35.TotalPaid;
            amounts.IncentivePayment = decimal.Zero;
            amounts.TotalRemainingToPay = p35.TotalRemainingToPay;
            amounts.CISdeductions = p35.CisDeductions;
            amounts.TotalAfterCISdeductions = p35.TotalAfterCisDeductions;
        }
    }
}
