using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A subcontractor's payslips by tax period, and the subcontractor as a recipient of documents.
    /// </summary>
    public partial class Subcontractor : IEmailRecipient
    {
        /// <summary>
        /// A new subcontractor paid as the employer pays subcontractors by default (tax period type and
        /// payment method); the caller adds it to the file.
        /// </summary>
        public Subcontractor(Entities context) : this()
        {
            Employer employer = context.Employer;
            if (employer != null)
            {
                TaxPeriodTypeId = employer.SubcontractorTaxPeriodTypeId;
                PaymentMethod = employer.SubcontractorPaymentMethod;
            }
        }

        /// <summary>
        /// The primary e-mail address, else the first one.
        /// </summary>
        public string PrimaryEmailAddressValue => EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Value;

        string IEmailRecipient.Name => FullName;

        string IEmailRecipient.EmailAddress => PrimaryEmailAddressValue;

        public RecipientOption GetRecipientOption(bool isSelected = false)
        {
            // A recipient exists only with an email address or a document password.
            string emailAddress = PrimaryEmailAddressValue;
            return !string.IsNullOrEmpty(emailAddress) || !string.IsNullOrEmpty(DocumentPassword)
                ? new RecipientOption("SUBCONTRACTOR", FullName, emailAddress, DocumentPassword) { IsSelectedByDefault = isSelected }
                : null;
        }

        /// <summary>
        /// The closed payslips, in tax period order.
        /// </summary>
        public List<SubcontractorPayslip> GetClosedPayslips()
        {
            return Payslips.Where(e => !e.IsOpen).OrderBy(e => e.TaxPeriodEndDate).ToList();
        }

        /// <summary>
        /// Whether a closed payslip paid the subcontractor anything in the tax year.
        /// </summary>
        public bool IsPaidInTaxYear()
        {
            return Payslips.Any(e => !e.IsOpen && e.NetPay != 0m);
        }

        /// <summary>
        /// The payslip of the given tax period (of the subcontractor's period type), if any.
        /// </summary>
        public SubcontractorPayslip GetPayslip(TaxPeriod taxPeriod)
        {
            return Payslips.FirstOrDefault(e => e.TaxPeriodTypeId == taxPeriod.Type.Id && e.TaxPeriodNumber == taxPeriod.Number);
        }

        public SubcontractorPayslip GetFirstOpenPayslip()
        {
            return Payslips.Where(e => e.IsOpen).OrderBy(e => e.TaxPeriodEndDate).FirstOrDefault();
        }

        public SubcontractorPayslip GetLastClosedPayslip()
        {
            return Payslips.Where(e => !e.IsOpen).OrderByDescending(e => e.TaxPeriodEndDate).FirstOrDefault();
        }

        /// <summary>
        /// The payslip of the tax period: the one the subcontractor already has, else a new open one
        /// with the subcontractor's rates, VAT registration, payment details and departments.
        /// </summary>
        public SubcontractorPayslip CreatePayslip(TaxPeriod taxPeriod)
        {
            SubcontractorPayslip payslip = GetPayslip(taxPeriod);
            if (payslip != null)
            {
                return payslip;
            }

            payslip = new SubcontractorPayslip
            {
                IsOpen = true,
                TaxPeriodTypeId = taxPeriod.Type.Id,
                TaxPeriodNumber = taxPeriod.Number,
                TaxPeriodEndDate = taxPeriod.EndDate,
                HourlyRate = HourlyRate,
                DailyRate = DailyRate,
                IsVatRegistered = IsVatRegistered,
                PaymentMethod = PaymentMethod,
                PaymentBankName = PaymentBankName,
                PaymentBankBranch = PaymentBankBranch,
                PaymentBankSortCode = PaymentBankSortCode,
                PaymentBankAccountName = PaymentBankAccountName,
                PaymentBankAccountNumber = PaymentBankAccountNumber,
                PaymentBankReference = PaymentBankReference,
                PaymentBankBacsHash = PaymentBankBacsHash
            };
            foreach (SubcontractorDepartmentAssociation association in DepartmentAssociations)
            {
                payslip.DepartmentAssociations.Add(new SubcontractorPayslipDepartmentAssociation { Department = association.Department, Weighting = association.Weighting, IsPrimary = association.IsPrimary });
            }

            Payslips.Add(payslip);
            return payslip;
        }
    }

    /// <summary>
    /// The payments of a subcontractor's payslip, the items as the payslip screen lists them, and
    /// what it shows when printed.
    /// </summary>
    public partial class SubcontractorPayslip
    {

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipPeriodPayment", "PeriodPayment")]
        public EntityCollection<PeriodPayment> PeriodPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPayment>("BrightPayModel.SubcontractorPayslipPeriodPayment", "PeriodPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PeriodPayment>("BrightPayModel.SubcontractorPayslipPeriodPayment", "PeriodPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipHourlyPayment", "HourlyPayment")]
        public EntityCollection<HourlyPayment> HourlyPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPayment>("BrightPayModel.SubcontractorPayslipHourlyPayment", "HourlyPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPayment>("BrightPayModel.SubcontractorPayslipHourlyPayment", "HourlyPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipDailyPayment", "DailyPayment")]
        public EntityCollection<DailyPayment> DailyPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPayment>("BrightPayModel.SubcontractorPayslipDailyPayment", "DailyPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPayment>("BrightPayModel.SubcontractorPayslipDailyPayment", "DailyPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipPiecePayment", "PiecePayment")]
        public EntityCollection<PiecePayment> PiecePayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePayment>("BrightPayModel.SubcontractorPayslipPiecePayment", "PiecePayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePayment>("BrightPayModel.SubcontractorPayslipPiecePayment", "PiecePayment", value);
                }
            }
        }

        /// <summary>
        /// Raised after Calculate has worked out the payslip.
        /// </summary>
        public event EventHandler Calculated;

        /// <summary>
        /// Raised when a payment, addition or deduction joins or leaves the payslip.
        /// </summary>
        public event EventHandler<ItemEventArgs<ISubcontractorPayslipItem>> ItemAdded;

        public event EventHandler<ItemEventArgs<ISubcontractorPayslipItem>> ItemRemoved;

        /// <summary>
        /// While set, Calculate does nothing, so several items can be changed before one calculation.
        /// </summary>
        [XmlIgnore]
        public bool IsCalculationDisabled { get; set; }

        public SubcontractorPayslip()
        {
            foreach (System.Data.Entity.Core.Objects.DataClasses.RelatedEnd items in new RelatedEnd[] { PeriodPayments, HourlyPayments, DailyPayments, PiecePayments, Additions, Deductions })
            {
                items.AssociationChanged += Items_AssociationChanged;
            }

            DepartmentAssociations.AssociationChanged += DepartmentAssociations_AssociationChanged;
        }

        private void Items_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            if (!(e.Element is ISubcontractorPayslipItem item))
            {
                return;
            }

            if (e.Action == CollectionChangeAction.Add)
            {
                ItemAdded?.Invoke(this, new ItemEventArgs<ISubcontractorPayslipItem>(item));
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                ItemRemoved?.Invoke(this, new ItemEventArgs<ISubcontractorPayslipItem>(item));
            }
        }

        /// <summary>
        /// The payments, additions and deductions of the payslip.
        /// </summary>
        public IEnumerable<ISubcontractorPayslipItem> ISubcontractorPayslipItems => PeriodPayments.Cast<ISubcontractorPayslipItem>().Concat(HourlyPayments).Concat(DailyPayments).Concat(PiecePayments).Concat(Additions).Concat(Deductions);

        /// <summary>
        /// The type (week or month) of the payslip's tax period.
        /// </summary>
        public TaxPeriodType GetTaxPeriodType()
        {
            return TaxPeriodTypeId == TaxPeriodTypeId.Week ? Entities.TaxWeeks[0].Type : Entities.TaxMonths[0].Type;
        }

        /// <summary>
        /// The payslip's settings (rates, VAT, materials) changed: the payments at the standard rates
        /// and the payslip are worked out again.
        /// </summary>
        public void OnSettingsChanged()
        {
            IsCalculationDisabled = true;
            foreach (HourlyPayment payment in HourlyPayments.Where(e => e.IsUsingStandardRate).ToList())
            {
                payment.Calculate();
            }

            foreach (DailyPayment payment in DailyPayments.Where(e => e.IsUsingStandardRate).ToList())
            {
                payment.Calculate();
            }

            IsCalculationDisabled = false;
            Calculate();
        }

        /// <summary>
        /// The payslip as a print template's field map reads it: the contractor, the subcontractor,
        /// the tax period, the payments, additions and deductions, and the totals.
        /// </summary>
        public Dictionary<string, object> GetPrintablePayslip()
        {
            Employer employer = Context?.Employer;
            return new Dictionary<string, object>
            {
                { "EmployerName", employer?.Name },
                { "EmployerAddress", employer == null ? null : string.Join(", ", new[] { employer.AddressLine1, employer.AddressLine2, employer.AddressLine3, employer.AddressLine4, employer.PostCode }.Where(e => !string.IsNullOrEmpty(e))) },
                { "EmployerPayeReference", employer?.FullPayeReference },
                { "SubcontractorName", Subcontractor.FullName },
                { "TradingName", Subcontractor.TradingName },
                { "Utr", Subcontractor.Utr },
                { "VerificationNumber", Subcontractor.VerificationNumber },
                { "WorksNumber", Subcontractor.WorksNumber },
                { "TaxPeriodType", GetTaxPeriodType().Name },
                { "TaxPeriodNumber", TaxPeriodNumber },
                { "TaxPeriodEndDate", TaxPeriodEndDate },
                { "PayDate", PayDate },
                { "Items", ISubcontractorPayslipItems.OrderBy(e => e is Deduction).ThenBy(e => e.Order).Select(e => new Dictionary<string, object> { { "Description", GetItemDescription(e) }, { "Amount", GetItemAmount(e) } }).ToList() },
                { "BasicPay", BasicPay },
                { "GrossPay", GrossPay },
                { "CostOfMaterials", CostOfMaterials },
                { "Vat", Vat },
                { "CisDeductablePay", CisDeductablePay },
                { "CisDeduction", CisDeduction },
                { "NetPay", NetPay }
            };
        }

        private static string GetItemDescription(ISubcontractorPayslipItem item)
        {
            switch (item)
            {
                case HourlyPayment hourlyPayment:
                    return string.Format("{0} hours at {1:N2}{2}", hourlyPayment.Hours, hourlyPayment.Rate, hourlyPayment.Description == null ? null : " (" + hourlyPayment.Description + ")");
                case DailyPayment dailyPayment:
                    return string.Format("{0} days at {1:N2}{2}", dailyPayment.Days, dailyPayment.Rate, dailyPayment.Description == null ? null : " (" + dailyPayment.Description + ")");
                case PiecePayment piecePayment:
                    return string.Format("{0} {1} at {2:N2}", piecePayment.Units, piecePayment.PieceRate?.TitleForm, piecePayment.Rate);
                case Addition addition:
                    return addition.Description;
                case Deduction deduction:
                    return deduction.Description;
                default:
                    return "Payment";
            }
        }

        private static decimal GetItemAmount(ISubcontractorPayslipItem item)
        {
            switch (item)
            {
                case PeriodPayment periodPayment:
                    return periodPayment.Amount;
                case HourlyPayment hourlyPayment:
                    return hourlyPayment.Amount;
                case DailyPayment dailyPayment:
                    return dailyPayment.Amount;
                case PiecePayment piecePayment:
                    return piecePayment.Amount;
                case Addition addition:
                    return addition.Amount;
                default:
                    return -((Deduction)item).Amount;
            }
        }

        private void OnCalculated()
        {
            Calculated?.Invoke(this, EventArgs.Empty);
        }
    }
}
