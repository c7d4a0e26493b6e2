using System.Data.Entity.Core.Objects;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The object sets of the entity types the other parts of the context do not name; every entity
    /// type of the model has one (the table of a data file takes its name).
    /// </summary>
    public partial class Entities
    {
        private ObjectSet<Accommodation> _accommodations;
        public ObjectSet<Accommodation> Accommodations => _accommodations ?? (_accommodations = CreateObjectSet<Accommodation>("Accommodations"));

        private ObjectSet<AccommodationBenefit> _accommodationBenefits;
        public ObjectSet<AccommodationBenefit> AccommodationBenefits => _accommodationBenefits ?? (_accommodationBenefits = CreateObjectSet<AccommodationBenefit>("AccommodationBenefits"));

        private ObjectSet<AdditionDepartmentAssociation> _additionDepartmentAssociations;
        public ObjectSet<AdditionDepartmentAssociation> AdditionDepartmentAssociations => _additionDepartmentAssociations ?? (_additionDepartmentAssociations = CreateObjectSet<AdditionDepartmentAssociation>("AdditionDepartmentAssociations"));

        private ObjectSet<AdoptionLeave> _adoptionLeaves;
        public ObjectSet<AdoptionLeave> AdoptionLeaves => _adoptionLeaves ?? (_adoptionLeaves = CreateObjectSet<AdoptionLeave>("AdoptionLeaves"));

        private ObjectSet<AdoptionLeavePayment> _adoptionLeavePayments;
        public ObjectSet<AdoptionLeavePayment> AdoptionLeavePayments => _adoptionLeavePayments ?? (_adoptionLeavePayments = CreateObjectSet<AdoptionLeavePayment>("AdoptionLeavePayments"));

        private ObjectSet<AdoptionLeavePaymentDepartmentAssociation> _adoptionLeavePaymentDepartmentAssociations;
        public ObjectSet<AdoptionLeavePaymentDepartmentAssociation> AdoptionLeavePaymentDepartmentAssociations => _adoptionLeavePaymentDepartmentAssociations ?? (_adoptionLeavePaymentDepartmentAssociations = CreateObjectSet<AdoptionLeavePaymentDepartmentAssociation>("AdoptionLeavePaymentDepartmentAssociations"));

        private ObjectSet<Aecs> _aecses;
        public ObjectSet<Aecs> Aecses => _aecses ?? (_aecses = CreateObjectSet<Aecs>("Aecses"));

        private ObjectSet<AecsPayslipAssociation> _aecsPayslipAssociations;
        public ObjectSet<AecsPayslipAssociation> AecsPayslipAssociations => _aecsPayslipAssociations ?? (_aecsPayslipAssociations = CreateObjectSet<AecsPayslipAssociation>("AecsPayslipAssociations"));

        private ObjectSet<AnnualBenefit> _annualBenefits;
        public ObjectSet<AnnualBenefit> AnnualBenefits => _annualBenefits ?? (_annualBenefits = CreateObjectSet<AnnualBenefit>("AnnualBenefits"));

        private ObjectSet<AnnualBenefitableItem> _annualBenefitableItems;
        public ObjectSet<AnnualBenefitableItem> AnnualBenefitableItems => _annualBenefitableItems ?? (_annualBenefitableItems = CreateObjectSet<AnnualBenefitableItem>("AnnualBenefitableItems"));

        private ObjectSet<BacsTemplate> _bacsTemplates;
        public ObjectSet<BacsTemplate> BacsTemplates => _bacsTemplates ?? (_bacsTemplates = CreateObjectSet<BacsTemplate>("BacsTemplates"));

        private ObjectSet<BankAccount> _bankAccounts;
        public ObjectSet<BankAccount> BankAccounts => _bankAccounts ?? (_bankAccounts = CreateObjectSet<BankAccount>("BankAccounts"));

        private ObjectSet<CwpsDeduction> _cwpsDeductions;
        public ObjectSet<CwpsDeduction> CwpsDeductions => _cwpsDeductions ?? (_cwpsDeductions = CreateObjectSet<CwpsDeduction>("CwpsDeductions"));

        private ObjectSet<CwpsDeductionDepartmentAssociation> _cwpsDeductionDepartmentAssociations;
        public ObjectSet<CwpsDeductionDepartmentAssociation> CwpsDeductionDepartmentAssociations => _cwpsDeductionDepartmentAssociations ?? (_cwpsDeductionDepartmentAssociations = CreateObjectSet<CwpsDeductionDepartmentAssociation>("CwpsDeductionDepartmentAssociations"));

        private ObjectSet<DailyPaymentDepartmentAssociation> _dailyPaymentDepartmentAssociations;
        public ObjectSet<DailyPaymentDepartmentAssociation> DailyPaymentDepartmentAssociations => _dailyPaymentDepartmentAssociations ?? (_dailyPaymentDepartmentAssociations = CreateObjectSet<DailyPaymentDepartmentAssociation>("DailyPaymentDepartmentAssociations"));

        private ObjectSet<DataType> _dataTypes;
        public ObjectSet<DataType> DataTypes => _dataTypes ?? (_dataTypes = CreateObjectSet<DataType>("DataTypes"));

        private ObjectSet<Day> _days;
        public ObjectSet<Day> Days => _days ?? (_days = CreateObjectSet<Day>("Days"));

        private ObjectSet<DeductionDepartmentAssociation> _deductionDepartmentAssociations;
        public ObjectSet<DeductionDepartmentAssociation> DeductionDepartmentAssociations => _deductionDepartmentAssociations ?? (_deductionDepartmentAssociations = CreateObjectSet<DeductionDepartmentAssociation>("DeductionDepartmentAssociations"));

        private ObjectSet<DirectorsFeesAddition> _directorsFeesAdditions;
        public ObjectSet<DirectorsFeesAddition> DirectorsFeesAdditions => _directorsFeesAdditions ?? (_directorsFeesAdditions = CreateObjectSet<DirectorsFeesAddition>("DirectorsFeesAdditions"));

        private ObjectSet<DirectorsFeesAdditionDepartmentAssociation> _directorsFeesAdditionDepartmentAssociations;
        public ObjectSet<DirectorsFeesAdditionDepartmentAssociation> DirectorsFeesAdditionDepartmentAssociations => _directorsFeesAdditionDepartmentAssociations ?? (_directorsFeesAdditionDepartmentAssociations = CreateObjectSet<DirectorsFeesAdditionDepartmentAssociation>("DirectorsFeesAdditionDepartmentAssociations"));

        private ObjectSet<EmailAddress> _emailAddresses;
        public ObjectSet<EmailAddress> EmailAddresses => _emailAddresses ?? (_emailAddresses = CreateObjectSet<EmailAddress>("EmailAddresses"));

        private ObjectSet<EmailAddressType> _emailAddressTypes;
        public ObjectSet<EmailAddressType> EmailAddressTypes => _emailAddressTypes ?? (_emailAddressTypes = CreateObjectSet<EmailAddressType>("EmailAddressTypes"));

        private ObjectSet<EmergencyContact> _emergencyContacts;
        public ObjectSet<EmergencyContact> EmergencyContacts => _emergencyContacts ?? (_emergencyContacts = CreateObjectSet<EmergencyContact>("EmergencyContacts"));

        private ObjectSet<EmployeeDepartmentAssociation> _employeeDepartmentAssociations;
        public ObjectSet<EmployeeDepartmentAssociation> EmployeeDepartmentAssociations => _employeeDepartmentAssociations ?? (_employeeDepartmentAssociations = CreateObjectSet<EmployeeDepartmentAssociation>("EmployeeDepartmentAssociations"));

        private ObjectSet<EmployeePeriodTypeAssociation> _employeePeriodTypeAssociations;
        public ObjectSet<EmployeePeriodTypeAssociation> EmployeePeriodTypeAssociations => _employeePeriodTypeAssociations ?? (_employeePeriodTypeAssociations = CreateObjectSet<EmployeePeriodTypeAssociation>("EmployeePeriodTypeAssociations"));

        private ObjectSet<EmployerCalendarNote> _employerCalendarNotes;
        public ObjectSet<EmployerCalendarNote> EmployerCalendarNotes => _employerCalendarNotes ?? (_employerCalendarNotes = CreateObjectSet<EmployerCalendarNote>("EmployerCalendarNotes"));

        private ObjectSet<HourlyPaymentDepartmentAssociation> _hourlyPaymentDepartmentAssociations;
        public ObjectSet<HourlyPaymentDepartmentAssociation> HourlyPaymentDepartmentAssociations => _hourlyPaymentDepartmentAssociations ?? (_hourlyPaymentDepartmentAssociations = CreateObjectSet<HourlyPaymentDepartmentAssociation>("HourlyPaymentDepartmentAssociations"));

        private ObjectSet<IllnessBenefitPayment> _illnessBenefitPayments;
        public ObjectSet<IllnessBenefitPayment> IllnessBenefitPayments => _illnessBenefitPayments ?? (_illnessBenefitPayments = CreateObjectSet<IllnessBenefitPayment>("IllnessBenefitPayments"));

        private ObjectSet<IllnessBenefitPaymentAdjustment> _illnessBenefitPaymentAdjustments;
        public ObjectSet<IllnessBenefitPaymentAdjustment> IllnessBenefitPaymentAdjustments => _illnessBenefitPaymentAdjustments ?? (_illnessBenefitPaymentAdjustments = CreateObjectSet<IllnessBenefitPaymentAdjustment>("IllnessBenefitPaymentAdjustments"));

        private ObjectSet<IllnessBenefitPaymentDepartmentAssociation> _illnessBenefitPaymentDepartmentAssociations;
        public ObjectSet<IllnessBenefitPaymentDepartmentAssociation> IllnessBenefitPaymentDepartmentAssociations => _illnessBenefitPaymentDepartmentAssociations ?? (_illnessBenefitPaymentDepartmentAssociations = CreateObjectSet<IllnessBenefitPaymentDepartmentAssociation>("IllnessBenefitPaymentDepartmentAssociations"));

        private ObjectSet<Loan> _loans;
        public ObjectSet<Loan> Loans => _loans ?? (_loans = CreateObjectSet<Loan>("Loans"));

        private ObjectSet<LoanBenefit> _loanBenefits;
        public ObjectSet<LoanBenefit> LoanBenefits => _loanBenefits ?? (_loanBenefits = CreateObjectSet<LoanBenefit>("LoanBenefits"));

        private ObjectSet<LumpSumAddition> _lumpSumAdditions;
        public ObjectSet<LumpSumAddition> LumpSumAdditions => _lumpSumAdditions ?? (_lumpSumAdditions = CreateObjectSet<LumpSumAddition>("LumpSumAdditions"));

        private ObjectSet<LumpSumAdditionDepartmentAssociation> _lumpSumAdditionDepartmentAssociations;
        public ObjectSet<LumpSumAdditionDepartmentAssociation> LumpSumAdditionDepartmentAssociations => _lumpSumAdditionDepartmentAssociations ?? (_lumpSumAdditionDepartmentAssociations = CreateObjectSet<LumpSumAdditionDepartmentAssociation>("LumpSumAdditionDepartmentAssociations"));

        private ObjectSet<MaternityLeave> _maternityLeaves;
        public ObjectSet<MaternityLeave> MaternityLeaves => _maternityLeaves ?? (_maternityLeaves = CreateObjectSet<MaternityLeave>("MaternityLeaves"));

        private ObjectSet<MaternityLeavePayment> _maternityLeavePayments;
        public ObjectSet<MaternityLeavePayment> MaternityLeavePayments => _maternityLeavePayments ?? (_maternityLeavePayments = CreateObjectSet<MaternityLeavePayment>("MaternityLeavePayments"));

        private ObjectSet<MaternityLeavePaymentDepartmentAssociation> _maternityLeavePaymentDepartmentAssociations;
        public ObjectSet<MaternityLeavePaymentDepartmentAssociation> MaternityLeavePaymentDepartmentAssociations => _maternityLeavePaymentDepartmentAssociations ?? (_maternityLeavePaymentDepartmentAssociations = CreateObjectSet<MaternityLeavePaymentDepartmentAssociation>("MaternityLeavePaymentDepartmentAssociations"));

        private ObjectSet<NeciDeduction> _neciDeductions;
        public ObjectSet<NeciDeduction> NeciDeductions => _neciDeductions ?? (_neciDeductions = CreateObjectSet<NeciDeduction>("NeciDeductions"));

        private ObjectSet<NeciDeductionDepartmentAssociation> _neciDeductionDepartmentAssociations;
        public ObjectSet<NeciDeductionDepartmentAssociation> NeciDeductionDepartmentAssociations => _neciDeductionDepartmentAssociations ?? (_neciDeductionDepartmentAssociations = CreateObjectSet<NeciDeductionDepartmentAssociation>("NeciDeductionDepartmentAssociations"));

        private ObjectSet<NominalLedgerItem> _nominalLedgerItems;
        public ObjectSet<NominalLedgerItem> NominalLedgerItems => _nominalLedgerItems ?? (_nominalLedgerItems = CreateObjectSet<NominalLedgerItem>("NominalLedgerItems"));

        private ObjectSet<Note> _notes;
        public ObjectSet<Note> Notes => _notes ?? (_notes = CreateObjectSet<Note>("Notes"));

        private ObjectSet<OneOffBenefit> _oneOffBenefits;
        public ObjectSet<OneOffBenefit> OneOffBenefits => _oneOffBenefits ?? (_oneOffBenefits = CreateObjectSet<OneOffBenefit>("OneOffBenefits"));

        private ObjectSet<OneOffBenefitableItem> _oneOffBenefitableItems;
        public ObjectSet<OneOffBenefitableItem> OneOffBenefitableItems => _oneOffBenefitableItems ?? (_oneOffBenefitableItems = CreateObjectSet<OneOffBenefitableItem>("OneOffBenefitableItems"));

        private ObjectSet<P2cActionField> _p2cActionFields;
        public ObjectSet<P2cActionField> P2cActionFields => _p2cActionFields ?? (_p2cActionFields = CreateObjectSet<P2cActionField>("P2cActionFields"));

        private ObjectSet<ParentsLeave> _parentsLeaves;
        public ObjectSet<ParentsLeave> ParentsLeaves => _parentsLeaves ?? (_parentsLeaves = CreateObjectSet<ParentsLeave>("ParentsLeaves"));

        private ObjectSet<ParentsLeavePayment> _parentsLeavePayments;
        public ObjectSet<ParentsLeavePayment> ParentsLeavePayments => _parentsLeavePayments ?? (_parentsLeavePayments = CreateObjectSet<ParentsLeavePayment>("ParentsLeavePayments"));

        private ObjectSet<ParentsLeavePaymentDepartmentAssociation> _parentsLeavePaymentDepartmentAssociations;
        public ObjectSet<ParentsLeavePaymentDepartmentAssociation> ParentsLeavePaymentDepartmentAssociations => _parentsLeavePaymentDepartmentAssociations ?? (_parentsLeavePaymentDepartmentAssociations = CreateObjectSet<ParentsLeavePaymentDepartmentAssociation>("ParentsLeavePaymentDepartmentAssociations"));

        private ObjectSet<PastPayslip> _pastPayslips;
        public ObjectSet<PastPayslip> PastPayslips => _pastPayslips ?? (_pastPayslips = CreateObjectSet<PastPayslip>("PastPayslips"));

        private ObjectSet<PaternityLeave> _paternityLeaves;
        public ObjectSet<PaternityLeave> PaternityLeaves => _paternityLeaves ?? (_paternityLeaves = CreateObjectSet<PaternityLeave>("PaternityLeaves"));

        private ObjectSet<PaternityLeavePayment> _paternityLeavePayments;
        public ObjectSet<PaternityLeavePayment> PaternityLeavePayments => _paternityLeavePayments ?? (_paternityLeavePayments = CreateObjectSet<PaternityLeavePayment>("PaternityLeavePayments"));

        private ObjectSet<PaternityLeavePaymentDepartmentAssociation> _paternityLeavePaymentDepartmentAssociations;
        public ObjectSet<PaternityLeavePaymentDepartmentAssociation> PaternityLeavePaymentDepartmentAssociations => _paternityLeavePaymentDepartmentAssociations ?? (_paternityLeavePaymentDepartmentAssociations = CreateObjectSet<PaternityLeavePaymentDepartmentAssociation>("PaternityLeavePaymentDepartmentAssociations"));

        private ObjectSet<PayslipReportColumnAssociation> _payslipReportColumnAssociations;
        public ObjectSet<PayslipReportColumnAssociation> PayslipReportColumnAssociations => _payslipReportColumnAssociations ?? (_payslipReportColumnAssociations = CreateObjectSet<PayslipReportColumnAssociation>("PayslipReportColumnAssociations"));

        private ObjectSet<PayslipReportEmployeeAssociation> _payslipReportEmployeeAssociations;
        public ObjectSet<PayslipReportEmployeeAssociation> PayslipReportEmployeeAssociations => _payslipReportEmployeeAssociations ?? (_payslipReportEmployeeAssociations = CreateObjectSet<PayslipReportEmployeeAssociation>("PayslipReportEmployeeAssociations"));

        private ObjectSet<PensionSchemeDeduction> _pensionSchemeDeductions;
        public ObjectSet<PensionSchemeDeduction> PensionSchemeDeductions => _pensionSchemeDeductions ?? (_pensionSchemeDeductions = CreateObjectSet<PensionSchemeDeduction>("PensionSchemeDeductions"));

        private ObjectSet<PensionSchemeDeductionDepartmentAssociation> _pensionSchemeDeductionDepartmentAssociations;
        public ObjectSet<PensionSchemeDeductionDepartmentAssociation> PensionSchemeDeductionDepartmentAssociations => _pensionSchemeDeductionDepartmentAssociations ?? (_pensionSchemeDeductionDepartmentAssociations = CreateObjectSet<PensionSchemeDeductionDepartmentAssociation>("PensionSchemeDeductionDepartmentAssociations"));

        private ObjectSet<PeriodPaymentDepartmentAssociation> _periodPaymentDepartmentAssociations;
        public ObjectSet<PeriodPaymentDepartmentAssociation> PeriodPaymentDepartmentAssociations => _periodPaymentDepartmentAssociations ?? (_periodPaymentDepartmentAssociations = CreateObjectSet<PeriodPaymentDepartmentAssociation>("PeriodPaymentDepartmentAssociations"));

        private ObjectSet<PhoneNumber> _phoneNumbers;
        public ObjectSet<PhoneNumber> PhoneNumbers => _phoneNumbers ?? (_phoneNumbers = CreateObjectSet<PhoneNumber>("PhoneNumbers"));

        private ObjectSet<PhoneNumberType> _phoneNumberTypes;
        public ObjectSet<PhoneNumberType> PhoneNumberTypes => _phoneNumberTypes ?? (_phoneNumberTypes = CreateObjectSet<PhoneNumberType>("PhoneNumberTypes"));

        private ObjectSet<PiecePaymentDepartmentAssociation> _piecePaymentDepartmentAssociations;
        public ObjectSet<PiecePaymentDepartmentAssociation> PiecePaymentDepartmentAssociations => _piecePaymentDepartmentAssociations ?? (_piecePaymentDepartmentAssociations = CreateObjectSet<PiecePaymentDepartmentAssociation>("PiecePaymentDepartmentAssociations"));

        private ObjectSet<RemoteWorkingAllowance> _remoteWorkingAllowances;
        public ObjectSet<RemoteWorkingAllowance> RemoteWorkingAllowances => _remoteWorkingAllowances ?? (_remoteWorkingAllowances = CreateObjectSet<RemoteWorkingAllowance>("RemoteWorkingAllowances"));

        private ObjectSet<RemoteWorkingAllowanceBenefit> _remoteWorkingAllowanceBenefits;
        public ObjectSet<RemoteWorkingAllowanceBenefit> RemoteWorkingAllowanceBenefits => _remoteWorkingAllowanceBenefits ?? (_remoteWorkingAllowanceBenefits = CreateObjectSet<RemoteWorkingAllowanceBenefit>("RemoteWorkingAllowanceBenefits"));

        private ObjectSet<ReportEmployeeAssociation> _reportEmployeeAssociations;
        public ObjectSet<ReportEmployeeAssociation> ReportEmployeeAssociations => _reportEmployeeAssociations ?? (_reportEmployeeAssociations = CreateObjectSet<ReportEmployeeAssociation>("ReportEmployeeAssociations"));

        private ObjectSet<SavingsSchemeTransaction> _savingsSchemeTransactions;
        public ObjectSet<SavingsSchemeTransaction> SavingsSchemeTransactions => _savingsSchemeTransactions ?? (_savingsSchemeTransactions = CreateObjectSet<SavingsSchemeTransaction>("SavingsSchemeTransactions"));

        private ObjectSet<SavingsSchemeTransactionDepartmentAssociation> _savingsSchemeTransactionDepartmentAssociations;
        public ObjectSet<SavingsSchemeTransactionDepartmentAssociation> SavingsSchemeTransactionDepartmentAssociations => _savingsSchemeTransactionDepartmentAssociations ?? (_savingsSchemeTransactionDepartmentAssociations = CreateObjectSet<SavingsSchemeTransactionDepartmentAssociation>("SavingsSchemeTransactionDepartmentAssociations"));

        private ObjectSet<StartingCumulativePrsiClass> _startingCumulativePrsiClasses;
        public ObjectSet<StartingCumulativePrsiClass> StartingCumulativePrsiClasses => _startingCumulativePrsiClasses ?? (_startingCumulativePrsiClasses = CreateObjectSet<StartingCumulativePrsiClass>("StartingCumulativePrsiClasses"));

        private ObjectSet<Title> _titles;
        public ObjectSet<Title> Titles => _titles ?? (_titles = CreateObjectSet<Title>("Titles"));

        private ObjectSet<TravelAndSubsistenceExpense> _travelAndSubsistenceExpenses;
        public ObjectSet<TravelAndSubsistenceExpense> TravelAndSubsistenceExpenses => _travelAndSubsistenceExpenses ?? (_travelAndSubsistenceExpenses = CreateObjectSet<TravelAndSubsistenceExpense>("TravelAndSubsistenceExpenses"));

        private ObjectSet<TravelAndSubsistenceExpenseBenefit> _travelAndSubsistenceExpenseBenefits;
        public ObjectSet<TravelAndSubsistenceExpenseBenefit> TravelAndSubsistenceExpenseBenefits => _travelAndSubsistenceExpenseBenefits ?? (_travelAndSubsistenceExpenseBenefits = CreateObjectSet<TravelAndSubsistenceExpenseBenefit>("TravelAndSubsistenceExpenseBenefits"));

        private ObjectSet<Vehicle> _vehicles;
        public ObjectSet<Vehicle> Vehicles => _vehicles ?? (_vehicles = CreateObjectSet<Vehicle>("Vehicles"));

        private ObjectSet<VehicleBenefit> _vehicleBenefits;
        public ObjectSet<VehicleBenefit> VehicleBenefits => _vehicleBenefits ?? (_vehicleBenefits = CreateObjectSet<VehicleBenefit>("VehicleBenefits"));
    }
}
