using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The object context of a UK data file: an SQLite file holding the BrightPayModel schema
    /// (BrightPay.sql), mapped by the BrightPay.csdl/.ssdl/.msl metadata embedded in this assembly.
    /// </summary>
    public partial class Entities : ObjectContext
    {
        public const string DataFileExtension = "bpuk14";

        private const string ProviderInvariantName = "System.Data.SQLite";

        private Employer _employer;

        public Entities(string connectionString) : base(connectionString, "Entities")
        {
            ContextOptions.LazyLoadingEnabled = true;
            ObjectStateManager.ObjectStateManagerChanged += ObjectStateManager_ObjectStateManagerChanged;
            ObjectMaterialized += Entities_ObjectMaterialized;
            SavingChanges += Entities_SavingChanges;
        }

        #region Object Sets

        public ObjectSet<Employer> Employers => _employers ?? (_employers = CreateObjectSet<Employer>("Employers"));
        private ObjectSet<Employer> _employers;

        public ObjectSet<Employee> Employees => _employees ?? (_employees = CreateObjectSet<Employee>("Employees"));
        private ObjectSet<Employee> _employees;

        public ObjectSet<Department> Departments => _departments ?? (_departments = CreateObjectSet<Department>("Departments"));
        private ObjectSet<Department> _departments;

        public ObjectSet<GatewaySubmission> GatewaySubmissions => _gatewaySubmissions ?? (_gatewaySubmissions = CreateObjectSet<GatewaySubmission>("GatewaySubmissions"));
        private ObjectSet<GatewaySubmission> _gatewaySubmissions;

        public ObjectSet<Subcontractor> Subcontractors => _subcontractors ?? (_subcontractors = CreateObjectSet<Subcontractor>("Subcontractors"));
        private ObjectSet<Subcontractor> _subcontractors;

        public ObjectSet<SubcontractorPayslip> SubcontractorPayslips => _subcontractorPayslips ?? (_subcontractorPayslips = CreateObjectSet<SubcontractorPayslip>("SubcontractorPayslips"));
        private ObjectSet<SubcontractorPayslip> _subcontractorPayslips;

        public ObjectSet<HourlyRate> HourlyRates => _hourlyRates ?? (_hourlyRates = CreateObjectSet<HourlyRate>("HourlyRates"));
        private ObjectSet<HourlyRate> _hourlyRates;

        public ObjectSet<DailyRate> DailyRates => _dailyRates ?? (_dailyRates = CreateObjectSet<DailyRate>("DailyRates"));
        private ObjectSet<DailyRate> _dailyRates;

        public ObjectSet<EmployeeDepartmentAssociation> EmployeeDepartmentAssociations => _employeeDepartmentAssociations ?? (_employeeDepartmentAssociations = CreateObjectSet<EmployeeDepartmentAssociation>("EmployeeDepartmentAssociations"));
        private ObjectSet<EmployeeDepartmentAssociation> _employeeDepartmentAssociations;

        public ObjectSet<SubcontractorDepartmentAssociation> SubcontractorDepartmentAssociations => _subcontractorDepartmentAssociations ?? (_subcontractorDepartmentAssociations = CreateObjectSet<SubcontractorDepartmentAssociation>("SubcontractorDepartmentAssociations"));
        private ObjectSet<SubcontractorDepartmentAssociation> _subcontractorDepartmentAssociations;

        public ObjectSet<Payslip> Payslips => _payslips ?? (_payslips = CreateObjectSet<Payslip>("Payslips"));
        private ObjectSet<Payslip> _payslips;

        public ObjectSet<Period> Periods => _periods ?? (_periods = CreateObjectSet<Period>("Periods"));
        private ObjectSet<Period> _periods;

        public ObjectSet<PeriodType> PeriodTypes => _periodTypes ?? (_periodTypes = CreateObjectSet<PeriodType>("PeriodTypes"));
        private ObjectSet<PeriodType> _periodTypes;

        public ObjectSet<AdditionType> AdditionTypes => _additionTypes ?? (_additionTypes = CreateObjectSet<AdditionType>("AdditionTypes"));
        private ObjectSet<AdditionType> _additionTypes;

        public ObjectSet<DeductionType> DeductionTypes => _deductionTypes ?? (_deductionTypes = CreateObjectSet<DeductionType>("DeductionTypes"));
        private ObjectSet<DeductionType> _deductionTypes;

        public ObjectSet<Addition> Additions => _additions ?? (_additions = CreateObjectSet<Addition>("Additions"));
        private ObjectSet<Addition> _additions;

        public ObjectSet<Deduction> Deductions => _deductions ?? (_deductions = CreateObjectSet<Deduction>("Deductions"));
        private ObjectSet<Deduction> _deductions;

        public ObjectSet<AdditionDepartmentAssociation> AdditionDepartmentAssociations => _additionDepartmentAssociations ?? (_additionDepartmentAssociations = CreateObjectSet<AdditionDepartmentAssociation>("AdditionDepartmentAssociations"));
        private ObjectSet<AdditionDepartmentAssociation> _additionDepartmentAssociations;

        public ObjectSet<DeductionDepartmentAssociation> DeductionDepartmentAssociations => _deductionDepartmentAssociations ?? (_deductionDepartmentAssociations = CreateObjectSet<DeductionDepartmentAssociation>("DeductionDepartmentAssociations"));
        private ObjectSet<DeductionDepartmentAssociation> _deductionDepartmentAssociations;

        public ObjectSet<PayslipDepartmentAssociation> PayslipDepartmentAssociations => _payslipDepartmentAssociations ?? (_payslipDepartmentAssociations = CreateObjectSet<PayslipDepartmentAssociation>("PayslipDepartmentAssociations"));
        private ObjectSet<PayslipDepartmentAssociation> _payslipDepartmentAssociations;

        public ObjectSet<AeAccountFieldValue> AeAccountFieldValues => _aeAccountFieldValues ?? (_aeAccountFieldValues = CreateObjectSet<AeAccountFieldValue>("AeAccountFieldValues"));
        private ObjectSet<AeAccountFieldValue> _aeAccountFieldValues;

        public ObjectSet<AeContribution> AeContributions => _aeContributions ?? (_aeContributions = CreateObjectSet<AeContribution>("AeContributions"));
        private ObjectSet<AeContribution> _aeContributions;

        public ObjectSet<AeEnrolment> AeEnrolments => _aeEnrolments ?? (_aeEnrolments = CreateObjectSet<AeEnrolment>("AeEnrolments"));
        private ObjectSet<AeEnrolment> _aeEnrolments;

        public ObjectSet<AeQualifyingSchemeDeduction> AeQualifyingSchemeDeductions => _aeQualifyingSchemeDeductions ?? (_aeQualifyingSchemeDeductions = CreateObjectSet<AeQualifyingSchemeDeduction>("AeQualifyingSchemeDeductions"));
        private ObjectSet<AeQualifyingSchemeDeduction> _aeQualifyingSchemeDeductions;

        public ObjectSet<AttachmentOrderDeduction> AttachmentOrderDeductions => _attachmentOrderDeductions ?? (_attachmentOrderDeductions = CreateObjectSet<AttachmentOrderDeduction>("AttachmentOrderDeductions"));
        private ObjectSet<AttachmentOrderDeduction> _attachmentOrderDeductions;

        public ObjectSet<BenefitPayment> BenefitPayments => _benefitPayments ?? (_benefitPayments = CreateObjectSet<BenefitPayment>("BenefitPayments"));
        private ObjectSet<BenefitPayment> _benefitPayments;

        public ObjectSet<DailyPayment> DailyPayments => _dailyPayments ?? (_dailyPayments = CreateObjectSet<DailyPayment>("DailyPayments"));
        private ObjectSet<DailyPayment> _dailyPayments;

        public ObjectSet<HourlyPayment> HourlyPayments => _hourlyPayments ?? (_hourlyPayments = CreateObjectSet<HourlyPayment>("HourlyPayments"));
        private ObjectSet<HourlyPayment> _hourlyPayments;

        public ObjectSet<PeriodPayment> PeriodPayments => _periodPayments ?? (_periodPayments = CreateObjectSet<PeriodPayment>("PeriodPayments"));
        private ObjectSet<PeriodPayment> _periodPayments;

        public ObjectSet<PensionSchemeDeduction> PensionSchemeDeductions => _pensionSchemeDeductions ?? (_pensionSchemeDeductions = CreateObjectSet<PensionSchemeDeduction>("PensionSchemeDeductions"));
        private ObjectSet<PensionSchemeDeduction> _pensionSchemeDeductions;

        public ObjectSet<Note> Notes => _notes ?? (_notes = CreateObjectSet<Note>("Notes"));
        private ObjectSet<Note> _notes;

        public ObjectSet<PastPayslip> PastPayslips => _pastPayslips ?? (_pastPayslips = CreateObjectSet<PastPayslip>("PastPayslips"));
        private ObjectSet<PastPayslip> _pastPayslips;

        public ObjectSet<PaternityLeave> PaternityLeaves => _paternityLeaves ?? (_paternityLeaves = CreateObjectSet<PaternityLeave>("PaternityLeaves"));
        private ObjectSet<PaternityLeave> _paternityLeaves;

        public ObjectSet<PaternityLeaveForAdoption> PaternityLeavesForAdoption => _paternityLeavesForAdoption ?? (_paternityLeavesForAdoption = CreateObjectSet<PaternityLeaveForAdoption>("PaternityLeavesForAdoption"));
        private ObjectSet<PaternityLeaveForAdoption> _paternityLeavesForAdoption;

        public ObjectSet<PhoneNumber> PhoneNumbers => _phoneNumbers ?? (_phoneNumbers = CreateObjectSet<PhoneNumber>("PhoneNumbers"));
        private ObjectSet<PhoneNumber> _phoneNumbers;
        public ObjectSet<EmailAddress> EmailAddresses => _emailAddresses ?? (_emailAddresses = CreateObjectSet<EmailAddress>("EmailAddresses"));
        private ObjectSet<EmailAddress> _emailAddresses;
        public ObjectSet<EmergencyContact> EmergencyContacts => _emergencyContacts ?? (_emergencyContacts = CreateObjectSet<EmergencyContact>("EmergencyContacts"));
        private ObjectSet<EmergencyContact> _emergencyContacts;
        public ObjectSet<AttachmentOrder> AttachmentOrders => _attachmentOrders ?? (_attachmentOrders = CreateObjectSet<AttachmentOrder>("AttachmentOrders"));
        private ObjectSet<AttachmentOrder> _attachmentOrders;
        public ObjectSet<SharedParentalLeaveForAdoption> SharedParentalLeavesForAdoption => _sharedParentalLeavesForAdoption ?? (_sharedParentalLeavesForAdoption = CreateObjectSet<SharedParentalLeaveForAdoption>("SharedParentalLeavesForAdoption"));
        private ObjectSet<SharedParentalLeaveForAdoption> _sharedParentalLeavesForAdoption;
        public ObjectSet<SharedParentalLeaveForAdoptionBlock> SharedParentalLeaveForAdoptionBlocks => _sharedParentalLeaveForAdoptionBlocks ?? (_sharedParentalLeaveForAdoptionBlocks = CreateObjectSet<SharedParentalLeaveForAdoptionBlock>("SharedParentalLeaveForAdoptionBlocks"));
        private ObjectSet<SharedParentalLeaveForAdoptionBlock> _sharedParentalLeaveForAdoptionBlocks;
        public ObjectSet<SharedParentalLeave> SharedParentalLeaves => _sharedParentalLeaves ?? (_sharedParentalLeaves = CreateObjectSet<SharedParentalLeave>("SharedParentalLeaves"));
        private ObjectSet<SharedParentalLeave> _sharedParentalLeaves;
        public ObjectSet<SharedParentalLeaveBlock> SharedParentalLeaveBlocks => _sharedParentalLeaveBlocks ?? (_sharedParentalLeaveBlocks = CreateObjectSet<SharedParentalLeaveBlock>("SharedParentalLeaveBlocks"));
        private ObjectSet<SharedParentalLeaveBlock> _sharedParentalLeaveBlocks;

        public ObjectSet<Report> Reports => _reports ?? (_reports = CreateObjectSet<Report>("Reports"));
        private ObjectSet<Report> _reports;

        public ObjectSet<ReportEmployeeAssociation> ReportEmployeeAssociations => _reportEmployeeAssociations ?? (_reportEmployeeAssociations = CreateObjectSet<ReportEmployeeAssociation>("ReportEmployeeAssociations"));
        private ObjectSet<ReportEmployeeAssociation> _reportEmployeeAssociations;

        public ObjectSet<SavingsScheme> SavingsSchemes => _savingsSchemes ?? (_savingsSchemes = CreateObjectSet<SavingsScheme>("SavingsSchemes"));
        private ObjectSet<SavingsScheme> _savingsSchemes;

        public ObjectSet<SavingsSchemeTransaction> SavingsSchemeTransactions => _savingsSchemeTransactions ?? (_savingsSchemeTransactions = CreateObjectSet<SavingsSchemeTransaction>("SavingsSchemeTransactions"));
        private ObjectSet<SavingsSchemeTransaction> _savingsSchemeTransactions;

        public ObjectSet<SavingsSchemeTransactionDepartmentAssociation> SavingsSchemeTransactionDepartmentAssociations => _savingsSchemeTransactionDepartmentAssociations ?? (_savingsSchemeTransactionDepartmentAssociations = CreateObjectSet<SavingsSchemeTransactionDepartmentAssociation>("SavingsSchemeTransactionDepartmentAssociations"));
        private ObjectSet<SavingsSchemeTransactionDepartmentAssociation> _savingsSchemeTransactionDepartmentAssociations;

        public ObjectSet<SickLeave> SickLeaves => _sickLeaves ?? (_sickLeaves = CreateObjectSet<SickLeave>("SickLeaves"));
        private ObjectSet<SickLeave> _sickLeaves;

        public ObjectSet<StartingNationalInsuranceTableSummary> StartingNationalInsuranceTableSummaries => _startingNationalInsuranceTableSummaries ?? (_startingNationalInsuranceTableSummaries = CreateObjectSet<StartingNationalInsuranceTableSummary>("StartingNationalInsuranceTableSummaries"));
        private ObjectSet<StartingNationalInsuranceTableSummary> _startingNationalInsuranceTableSummaries;

        public ObjectSet<EmployeeNationalInsuranceTableSummary> EmployeeNationalInsuranceTableSummaries => _employeeNationalInsuranceTableSummaries ?? (_employeeNationalInsuranceTableSummaries = CreateObjectSet<EmployeeNationalInsuranceTableSummary>("EmployeeNationalInsuranceTableSummaries"));
        private ObjectSet<EmployeeNationalInsuranceTableSummary> _employeeNationalInsuranceTableSummaries;

        public ObjectSet<EmployeePeriodTypeAssociation> EmployeePeriodTypeAssociations => _employeePeriodTypeAssociations ?? (_employeePeriodTypeAssociations = CreateObjectSet<EmployeePeriodTypeAssociation>("EmployeePeriodTypeAssociations"));
        private ObjectSet<EmployeePeriodTypeAssociation> _employeePeriodTypeAssociations;

        public ObjectSet<PayslipNationalInsuranceTableSummary> PayslipNationalInsuranceTableSummaries => _payslipNationalInsuranceTableSummaries ?? (_payslipNationalInsuranceTableSummaries = CreateObjectSet<PayslipNationalInsuranceTableSummary>("PayslipNationalInsuranceTableSummaries"));
        private ObjectSet<PayslipNationalInsuranceTableSummary> _payslipNationalInsuranceTableSummaries;

        public ObjectSet<StatutoryAdoptionPayPayment> StatutoryAdoptionPayPayments => _statutoryAdoptionPayPayments ?? (_statutoryAdoptionPayPayments = CreateObjectSet<StatutoryAdoptionPayPayment>("StatutoryAdoptionPayPayments"));
        private ObjectSet<StatutoryAdoptionPayPayment> _statutoryAdoptionPayPayments;

        public ObjectSet<StatutoryMaternityPayPayment> StatutoryMaternityPayPayments => _statutoryMaternityPayPayments ?? (_statutoryMaternityPayPayments = CreateObjectSet<StatutoryMaternityPayPayment>("StatutoryMaternityPayPayments"));
        private ObjectSet<StatutoryMaternityPayPayment> _statutoryMaternityPayPayments;

        public ObjectSet<StatutoryPaternityPayForAdoptionPayment> StatutoryPaternityPayForAdoptionPayments => _statutoryPaternityPayForAdoptionPayments ?? (_statutoryPaternityPayForAdoptionPayments = CreateObjectSet<StatutoryPaternityPayForAdoptionPayment>("StatutoryPaternityPayForAdoptionPayments"));
        private ObjectSet<StatutoryPaternityPayForAdoptionPayment> _statutoryPaternityPayForAdoptionPayments;

        public ObjectSet<StatutoryPaternityPayPayment> StatutoryPaternityPayPayments => _statutoryPaternityPayPayments ?? (_statutoryPaternityPayPayments = CreateObjectSet<StatutoryPaternityPayPayment>("StatutoryPaternityPayPayments"));
        private ObjectSet<StatutoryPaternityPayPayment> _statutoryPaternityPayPayments;

        public ObjectSet<StatutorySharedParentalPayPayment> StatutorySharedParentalPayPayments => _statutorySharedParentalPayPayments ?? (_statutorySharedParentalPayPayments = CreateObjectSet<StatutorySharedParentalPayPayment>("StatutorySharedParentalPayPayments"));
        private ObjectSet<StatutorySharedParentalPayPayment> _statutorySharedParentalPayPayments;

        public ObjectSet<StatutorySickPayPayment> StatutorySickPayPayments => _statutorySickPayPayments ?? (_statutorySickPayPayments = CreateObjectSet<StatutorySickPayPayment>("StatutorySickPayPayments"));
        private ObjectSet<StatutorySickPayPayment> _statutorySickPayPayments;

        public ObjectSet<UsedFpsPayrollId> UsedFpsPayrollIds => _usedFpsPayrollIds ?? (_usedFpsPayrollIds = CreateObjectSet<UsedFpsPayrollId>("UsedFpsPayrollIds"));
        private ObjectSet<UsedFpsPayrollId> _usedFpsPayrollIds;

        public ObjectSet<DataType> DataTypes => _dataTypes ?? (_dataTypes = CreateObjectSet<DataType>("DataTypes"));
        private ObjectSet<DataType> _dataTypes;

        public ObjectSet<PayslipReport> PayslipReports => _payslipReports ?? (_payslipReports = CreateObjectSet<PayslipReport>("PayslipReports"));
        private ObjectSet<PayslipReport> _payslipReports;

        public ObjectSet<PayslipReportColumn> PayslipReportColumns => _payslipReportColumns ?? (_payslipReportColumns = CreateObjectSet<PayslipReportColumn>("PayslipReportColumns"));
        private ObjectSet<PayslipReportColumn> _payslipReportColumns;

        public ObjectSet<PayslipReportColumnAssociation> PayslipReportColumnAssociations => _payslipReportColumnAssociations ?? (_payslipReportColumnAssociations = CreateObjectSet<PayslipReportColumnAssociation>("PayslipReportColumnAssociations"));
        private ObjectSet<PayslipReportColumnAssociation> _payslipReportColumnAssociations;

        public ObjectSet<PayslipReportEmployeeAssociation> PayslipReportEmployeeAssociations => _payslipReportEmployeeAssociations ?? (_payslipReportEmployeeAssociations = CreateObjectSet<PayslipReportEmployeeAssociation>("PayslipReportEmployeeAssociations"));
        private ObjectSet<PayslipReportEmployeeAssociation> _payslipReportEmployeeAssociations;

        public ObjectSet<PhoneNumberType> PhoneNumberTypes => _phoneNumberTypes ?? (_phoneNumberTypes = CreateObjectSet<PhoneNumberType>("PhoneNumberTypes"));
        private ObjectSet<PhoneNumberType> _phoneNumberTypes;

        public ObjectSet<ReportColumnAssociation> ReportColumnAssociations => _reportColumnAssociations ?? (_reportColumnAssociations = CreateObjectSet<ReportColumnAssociation>("ReportColumnAssociations"));
        private ObjectSet<ReportColumnAssociation> _reportColumnAssociations;

        public ObjectSet<ReportSubcontractorAssociation> ReportSubcontractorAssociations => _reportSubcontractorAssociations ?? (_reportSubcontractorAssociations = CreateObjectSet<ReportSubcontractorAssociation>("ReportSubcontractorAssociations"));
        private ObjectSet<ReportSubcontractorAssociation> _reportSubcontractorAssociations;

        public ObjectSet<PensionSchemeDeductionDepartmentAssociation> PensionSchemeDeductionDepartmentAssociations => _pensionSchemeDeductionDepartmentAssociations ?? (_pensionSchemeDeductionDepartmentAssociations = CreateObjectSet<PensionSchemeDeductionDepartmentAssociation>("PensionSchemeDeductionDepartmentAssociations"));
        private ObjectSet<PensionSchemeDeductionDepartmentAssociation> _pensionSchemeDeductionDepartmentAssociations;

        public ObjectSet<AeQualifyingSchemeDeductionDepartmentAssociation> AeQualifyingSchemeDeductionDepartmentAssociations => _aeQualifyingSchemeDeductionDepartmentAssociations ?? (_aeQualifyingSchemeDeductionDepartmentAssociations = CreateObjectSet<AeQualifyingSchemeDeductionDepartmentAssociation>("AeQualifyingSchemeDeductionDepartmentAssociations"));
        private ObjectSet<AeQualifyingSchemeDeductionDepartmentAssociation> _aeQualifyingSchemeDeductionDepartmentAssociations;

        public ObjectSet<Day> Days => _days ?? (_days = CreateObjectSet<Day>("Days"));
        private ObjectSet<Day> _days;

        public ObjectSet<AdoptionLeave> AdoptionLeaves => _adoptionLeaves ?? (_adoptionLeaves = CreateObjectSet<AdoptionLeave>("AdoptionLeaves"));
        private ObjectSet<AdoptionLeave> _adoptionLeaves;

        public ObjectSet<MaternityLeave> MaternityLeaves => _maternityLeaves ?? (_maternityLeaves = CreateObjectSet<MaternityLeave>("MaternityLeaves"));
        private ObjectSet<MaternityLeave> _maternityLeaves;

        public ObjectSet<AdditionalPaternityLeave> AdditionalPaternityLeaves => _additionalPaternityLeaves ?? (_additionalPaternityLeaves = CreateObjectSet<AdditionalPaternityLeave>("AdditionalPaternityLeaves"));
        private ObjectSet<AdditionalPaternityLeave> _additionalPaternityLeaves;

        public ObjectSet<AdditionalPaternityLeaveForAdoption> AdditionalPaternityLeavesForAdoption => _additionalPaternityLeavesForAdoption ?? (_additionalPaternityLeavesForAdoption = CreateObjectSet<AdditionalPaternityLeaveForAdoption>("AdditionalPaternityLeavesForAdoption"));
        private ObjectSet<AdditionalPaternityLeaveForAdoption> _additionalPaternityLeavesForAdoption;

        public ObjectSet<OrdinaryPaternityLeave> OrdinaryPaternityLeaves => _ordinaryPaternityLeaves ?? (_ordinaryPaternityLeaves = CreateObjectSet<OrdinaryPaternityLeave>("OrdinaryPaternityLeaves"));
        private ObjectSet<OrdinaryPaternityLeave> _ordinaryPaternityLeaves;

        public ObjectSet<OrdinaryPaternityLeaveForAdoption> OrdinaryPaternityLeavesForAdoption => _ordinaryPaternityLeavesForAdoption ?? (_ordinaryPaternityLeavesForAdoption = CreateObjectSet<OrdinaryPaternityLeaveForAdoption>("OrdinaryPaternityLeavesForAdoption"));
        private ObjectSet<OrdinaryPaternityLeaveForAdoption> _ordinaryPaternityLeavesForAdoption;

        public ObjectSet<StatutoryPaymentMethod> StatutoryPaymentMethods => _statutoryPaymentMethods ?? (_statutoryPaymentMethods = CreateObjectSet<StatutoryPaymentMethod>("StatutoryPaymentMethods"));
        private ObjectSet<StatutoryPaymentMethod> _statutoryPaymentMethods;

        public ObjectSet<AdditionalStatutoryPaternityPayPayment> AdditionalStatutoryPaternityPayPayments => _additionalStatutoryPaternityPayPayments ?? (_additionalStatutoryPaternityPayPayments = CreateObjectSet<AdditionalStatutoryPaternityPayPayment>("AdditionalStatutoryPaternityPayPayments"));
        private ObjectSet<AdditionalStatutoryPaternityPayPayment> _additionalStatutoryPaternityPayPayments;

        public ObjectSet<AdditionalStatutoryPaternityPayForAdoptionPayment> AdditionalStatutoryPaternityPayForAdoptionPayments => _additionalStatutoryPaternityPayForAdoptionPayments ?? (_additionalStatutoryPaternityPayForAdoptionPayments = CreateObjectSet<AdditionalStatutoryPaternityPayForAdoptionPayment>("AdditionalStatutoryPaternityPayForAdoptionPayments"));
        private ObjectSet<AdditionalStatutoryPaternityPayForAdoptionPayment> _additionalStatutoryPaternityPayForAdoptionPayments;

        public ObjectSet<OrdinaryStatutoryPaternityPayPayment> OrdinaryStatutoryPaternityPayPayments => _ordinaryStatutoryPaternityPayPayments ?? (_ordinaryStatutoryPaternityPayPayments = CreateObjectSet<OrdinaryStatutoryPaternityPayPayment>("OrdinaryStatutoryPaternityPayPayments"));
        private ObjectSet<OrdinaryStatutoryPaternityPayPayment> _ordinaryStatutoryPaternityPayPayments;

        public ObjectSet<OrdinaryStatutoryPaternityPayForAdoptionPayment> OrdinaryStatutoryPaternityPayForAdoptionPayments => _ordinaryStatutoryPaternityPayForAdoptionPayments ?? (_ordinaryStatutoryPaternityPayForAdoptionPayments = CreateObjectSet<OrdinaryStatutoryPaternityPayForAdoptionPayment>("OrdinaryStatutoryPaternityPayForAdoptionPayments"));
        private ObjectSet<OrdinaryStatutoryPaternityPayForAdoptionPayment> _ordinaryStatutoryPaternityPayForAdoptionPayments;

        public ObjectSet<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation> AdditionalStatutoryPaternityPayPaymentDepartmentAssociations => _additionalStatutoryPaternityPayPaymentDepartmentAssociations ?? (_additionalStatutoryPaternityPayPaymentDepartmentAssociations = CreateObjectSet<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation>("AdditionalStatutoryPaternityPayPaymentDepartmentAssociations"));
        private ObjectSet<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation> _additionalStatutoryPaternityPayPaymentDepartmentAssociations;

        public ObjectSet<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation> AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations => _additionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations ?? (_additionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations = CreateObjectSet<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation>("AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations"));
        private ObjectSet<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation> _additionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations;

        public ObjectSet<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation> OrdinaryStatutoryPaternityPayPaymentDepartmentAssociations => _ordinaryStatutoryPaternityPayPaymentDepartmentAssociations ?? (_ordinaryStatutoryPaternityPayPaymentDepartmentAssociations = CreateObjectSet<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation>("OrdinaryStatutoryPaternityPayPaymentDepartmentAssociations"));
        private ObjectSet<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation> _ordinaryStatutoryPaternityPayPaymentDepartmentAssociations;

        public ObjectSet<GatewayCommunicationLog> GatewayCommunicationLogs => _gatewayCommunicationLogs ?? (_gatewayCommunicationLogs = CreateObjectSet<GatewayCommunicationLog>("GatewayCommunicationLogs"));
        private ObjectSet<GatewayCommunicationLog> _gatewayCommunicationLogs;

        public ObjectSet<PensionSchemeContributionType> PensionSchemeContributionTypes => _pensionSchemeContributionTypes ?? (_pensionSchemeContributionTypes = CreateObjectSet<PensionSchemeContributionType>("PensionSchemeContributionTypes"));
        private ObjectSet<PensionSchemeContributionType> _pensionSchemeContributionTypes;

        public ObjectSet<HmrcPayment> HmrcPayments => _hmrcPayments ?? (_hmrcPayments = CreateObjectSet<HmrcPayment>("HmrcPayments"));
        private ObjectSet<HmrcPayment> _hmrcPayments;

        public ObjectSet<ReportHmrcPaymentAssociation> ReportHmrcPaymentAssociations => _reportHmrcPaymentAssociations ?? (_reportHmrcPaymentAssociations = CreateObjectSet<ReportHmrcPaymentAssociation>("ReportHmrcPaymentAssociations"));
        private ObjectSet<ReportHmrcPaymentAssociation> _reportHmrcPaymentAssociations;

        public ObjectSet<Benefit> Benefits => _benefits ?? (_benefits = CreateObjectSet<Benefit>("Benefits"));
        private ObjectSet<Benefit> _benefits;

        public ObjectSet<BenefitProperty> BenefitProperties => _benefitProperties ?? (_benefitProperties = CreateObjectSet<BenefitProperty>("BenefitProperties"));
        private ObjectSet<BenefitProperty> _benefitProperties;

        public ObjectSet<PieceRate> PieceRates => _pieceRates ?? (_pieceRates = CreateObjectSet<PieceRate>("PieceRates"));
        private ObjectSet<PieceRate> _pieceRates;

        public ObjectSet<PiecePayment> PiecePayments => _piecePayments ?? (_piecePayments = CreateObjectSet<PiecePayment>("PiecePayments"));
        private ObjectSet<PiecePayment> _piecePayments;

        public ObjectSet<NeonatalCareLeave> NeonatalCareLeaves => _neonatalCareLeaves ?? (_neonatalCareLeaves = CreateObjectSet<NeonatalCareLeave>("NeonatalCareLeaves"));
        private ObjectSet<NeonatalCareLeave> _neonatalCareLeaves;

        public ObjectSet<NeonatalCareLeaveBlock> NeonatalCareLeaveBlocks => _neonatalCareLeaveBlocks ?? (_neonatalCareLeaveBlocks = CreateObjectSet<NeonatalCareLeaveBlock>("NeonatalCareLeaveBlocks"));
        private ObjectSet<NeonatalCareLeaveBlock> _neonatalCareLeaveBlocks;

        public ObjectSet<StatutoryNeonatalCarePayPayment> StatutoryNeonatalCarePayPayments => _statutoryNeonatalCarePayPayments ?? (_statutoryNeonatalCarePayPayments = CreateObjectSet<StatutoryNeonatalCarePayPayment>("StatutoryNeonatalCarePayPayments"));
        private ObjectSet<StatutoryNeonatalCarePayPayment> _statutoryNeonatalCarePayPayments;

        public ObjectSet<StatutoryNeonatalCarePayPaymentDepartmentAssociation> StatutoryNeonatalCarePayPaymentDepartmentAssociations => _statutoryNeonatalCarePayPaymentDepartmentAssociations ?? (_statutoryNeonatalCarePayPaymentDepartmentAssociations = CreateObjectSet<StatutoryNeonatalCarePayPaymentDepartmentAssociation>("StatutoryNeonatalCarePayPaymentDepartmentAssociations"));
        private ObjectSet<StatutoryNeonatalCarePayPaymentDepartmentAssociation> _statutoryNeonatalCarePayPaymentDepartmentAssociations;

        public ObjectSet<ParentalBereavementLeave> ParentalBereavementLeaves => _parentalBereavementLeaves ?? (_parentalBereavementLeaves = CreateObjectSet<ParentalBereavementLeave>("ParentalBereavementLeaves"));
        private ObjectSet<ParentalBereavementLeave> _parentalBereavementLeaves;

        public ObjectSet<ParentalBereavementLeaveBlock> ParentalBereavementLeaveBlocks => _parentalBereavementLeaveBlocks ?? (_parentalBereavementLeaveBlocks = CreateObjectSet<ParentalBereavementLeaveBlock>("ParentalBereavementLeaveBlocks"));
        private ObjectSet<ParentalBereavementLeaveBlock> _parentalBereavementLeaveBlocks;

        public ObjectSet<StatutoryParentalBereavementPayPayment> StatutoryParentalBereavementPayPayments => _statutoryParentalBereavementPayPayments ?? (_statutoryParentalBereavementPayPayments = CreateObjectSet<StatutoryParentalBereavementPayPayment>("StatutoryParentalBereavementPayPayments"));
        private ObjectSet<StatutoryParentalBereavementPayPayment> _statutoryParentalBereavementPayPayments;

        public ObjectSet<StatutoryParentalBereavementPayPaymentDepartmentAssociation> StatutoryParentalBereavementPayPaymentDepartmentAssociations => _statutoryParentalBereavementPayPaymentDepartmentAssociations ?? (_statutoryParentalBereavementPayPaymentDepartmentAssociations = CreateObjectSet<StatutoryParentalBereavementPayPaymentDepartmentAssociation>("StatutoryParentalBereavementPayPaymentDepartmentAssociations"));
        private ObjectSet<StatutoryParentalBereavementPayPaymentDepartmentAssociation> _statutoryParentalBereavementPayPaymentDepartmentAssociations;

        public ObjectSet<SavedString> SavedStrings => _savedStrings ?? (_savedStrings = CreateObjectSet<SavedString>("SavedStrings"));
        private ObjectSet<SavedString> _savedStrings;

        public ObjectSet<BankAccount> BankAccounts => _bankAccounts ?? (_bankAccounts = CreateObjectSet<BankAccount>("BankAccounts"));
        private ObjectSet<BankAccount> _bankAccounts;

        public ObjectSet<PensionScheme> PensionSchemes => _pensionSchemes ?? (_pensionSchemes = CreateObjectSet<PensionScheme>("PensionSchemes"));
        private ObjectSet<PensionScheme> _pensionSchemes;

        public ObjectSet<AeAccount> AeAccounts => _aeAccounts ?? (_aeAccounts = CreateObjectSet<AeAccount>("AeAccounts"));
        private ObjectSet<AeAccount> _aeAccounts;

        public ObjectSet<AeQualifyingScheme> AeQualifyingSchemes => _aeQualifyingSchemes ?? (_aeQualifyingSchemes = CreateObjectSet<AeQualifyingScheme>("AeQualifyingSchemes"));
        private ObjectSet<AeQualifyingScheme> _aeQualifyingSchemes;

        public ObjectSet<NominalLedgerMapping> NominalLedgerMappings => _nominalLedgerMappings ?? (_nominalLedgerMappings = CreateObjectSet<NominalLedgerMapping>("NominalLedgerMappings"));
        private ObjectSet<NominalLedgerMapping> _nominalLedgerMappings;

        public ObjectSet<NominalLedgerItem> NominalLedgerItems => _nominalLedgerItems ?? (_nominalLedgerItems = CreateObjectSet<NominalLedgerItem>("NominalLedgerItems"));
        private ObjectSet<NominalLedgerItem> _nominalLedgerItems;

        #endregion

        /// <summary>
        /// The one employer of the file, read once and kept.
        /// </summary>
        public Employer Employer => _employer ?? (_employer = Employers.FirstOrDefault());

        /// <summary>
        /// The path of the data file, taken from the data source of the connection string.
        /// </summary>
        public string FilePath
        {
            get
            {
                Match match = Regex.Match(Connection.ConnectionString, "data source=(?<path>[^;\"]+)", RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    return null;
                }

                string path = match.Groups["path"].Value;
                while (path.StartsWith("\\\\\\\\"))
                {
                    path = path.Substring(2);
                }

                return path;
            }
        }

        #region Events

        public event EventHandler<ItemEventArgs<GatewaySubmission>> AddedGatewaySubmission;
        public event EventHandler<ItemEventArgs<GatewaySubmission>> DeletedGatewaySubmission;
        public event EventHandler<ItemEventArgs<Subcontractor>> AddedSubcontractor;
        public event EventHandler<ItemEventArgs<Subcontractor>> DeletedSubcontractor;
        public event EventHandler<ItemEventArgs<HourlyRate>> AddedHourlyRate;
        public event EventHandler<ItemEventArgs<HourlyRate>> DeletedHourlyRate;
        public event EventHandler<ItemEventArgs<DailyRate>> AddedDailyRate;
        public event EventHandler<ItemEventArgs<DailyRate>> DeletedDailyRate;
        public event EventHandler<ItemEventArgs<AdditionType>> AddedAdditionType;
        public event EventHandler<ItemEventArgs<AdditionType>> DeletedAdditionType;
        public event EventHandler<ItemEventArgs<DeductionType>> AddedDeductionType;
        public event EventHandler<ItemEventArgs<DeductionType>> DeletedDeductionType;
        public event EventHandler<ItemEventArgs<PayslipReport>> DeletingPayslipReport;
        public event EventHandler<ItemEventArgs<GatewaySubmission>> SendingGatewaySubmission;
        public event EventHandler<FinishedSendingGatewaySubmissionEventArgs> FinishedSendingGatewaySubmission;

        internal void OnSendingGatewaySubmission(GatewaySubmission submission)
        {
            SendingGatewaySubmission?.Invoke(this, new ItemEventArgs<GatewaySubmission>(submission));
        }

        internal void OnFinishedSendingGatewaySubmission(GatewaySubmission submission)
        {
            FinishedSendingGatewaySubmission?.Invoke(this, new FinishedSendingGatewaySubmissionEventArgs(submission));
        }

        private void Entities_ObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            if (e.Entity is IEntityWithContext entityWithContext)
            {
                entityWithContext.Context = this;
            }

            if (e.Entity is IOnMaterialised onMaterialised)
            {
                onMaterialised.OnMaterialised(this);
            }
        }

        /// <summary>
        /// Gives added entities their OnAdding hook and every added or modified entity its OnSaving
        /// hook before the changes are written.
        /// </summary>
        private void Entities_SavingChanges(object sender, EventArgs e)
        {
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(f => !f.IsRelationship && f.Entity is IOnAdding).ToList())
            {
                ((IOnAdding)entry.Entity).OnAdding(this, entry);
            }

            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified).Where(f => !f.IsRelationship && f.Entity is IOnSaving).ToList())
            {
                ((IOnSaving)entry.Entity).OnSaving(this, entry);
            }
        }

        private void ObjectStateManager_ObjectStateManagerChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (e.Element is IEntityWithContext entityWithContext && e.Action == System.ComponentModel.CollectionChangeAction.Add)
            {
                entityWithContext.Context = this;
            }

            OnAddedOrDeleted(e, AddedGatewaySubmission, DeletedGatewaySubmission);
            OnAddedOrDeleted(e, AddedSubcontractor, DeletedSubcontractor);
            OnAddedOrDeleted(e, AddedHourlyRate, DeletedHourlyRate);
            OnAddedOrDeleted(e, AddedDailyRate, DeletedDailyRate);
            OnAddedOrDeleted(e, AddedAdditionType, DeletedAdditionType);
            OnAddedOrDeleted(e, AddedDeductionType, DeletedDeductionType);
            OnAddedOrDeleted(e, null, DeletingPayslipReport);
            OnAddedOrDeleted(e, AddedEmployeeCodingNoticeAction, DeletedEmployeeCodingNoticeAction);
        }

        /// <summary>
        /// Raises added when an entity of type T comes into the context, deleted when it leaves it.
        /// </summary>
        private void OnAddedOrDeleted<T>(System.ComponentModel.CollectionChangeEventArgs e, EventHandler<ItemEventArgs<T>> added, EventHandler<ItemEventArgs<T>> deleted)
        {
            if (!(e.Element is T item))
            {
                return;
            }

            if (e.Action == System.ComponentModel.CollectionChangeAction.Add)
            {
                added?.Invoke(this, new ItemEventArgs<T>(item));
            }
            else if (e.Action == System.ComponentModel.CollectionChangeAction.Remove)
            {
                deleted?.Invoke(this, new ItemEventArgs<T>(item));
            }
        }

        #endregion

        /// <summary>
        /// True while any tracked entity is added, modified or deleted.
        /// </summary>
        public bool HasChanges()
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted).Any();
        }

        /// <summary>
        /// True while RevertAllChanges detaches the added entities.
        /// </summary>
        public bool IsDetaching { get; private set; }

        /// <summary>
        /// Drops every unsaved change: added entities are detached, deleted and modified ones are
        /// read back from the file. Changes to IIrrevertable entities stand. Entities with an
        /// OnReverting hook hear of it before and after.
        /// </summary>
        public void RevertAllChanges()
        {
            List<IOnReverting> reverting = Local<IOnReverting>().ToList();
            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverting(this);
            }

            IsDetaching = true;
            try
            {
                foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(e => !e.IsRelationship && e.Entity != null && !(e.Entity is IIrrevertable)).ToList())
                {
                    Detach(entry.Entity);
                }
            }
            finally
            {
                IsDetaching = false;
            }

            List<object> changed = ObjectStateManager.GetObjectStateEntries(EntityState.Modified | EntityState.Deleted).Where(e => !e.IsRelationship && e.Entity != null && !(e.Entity is IIrrevertable)).Select(e => e.Entity).ToList();
            foreach (object entity in changed)
            {
                ObjectStateManager.ChangeObjectState(entity, EntityState.Unchanged);
            }

            if (changed.Count > 0)
            {
                Refresh(RefreshMode.StoreWins, changed);
            }

            // Relationship changes that are still pending go with the entities they joined.
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted).Where(e => e.IsRelationship).ToList())
            {
                entry.AcceptChanges();
            }

            foreach (IOnReverting entity in reverting)
            {
                entity.OnReverted(this);
            }
        }

        /// <summary>
        /// The entities of type T held in memory by this context, whether saved or not (deleted ones
        /// excluded).
        /// </summary>
        public IEnumerable<T> Local<T>() where T : class
        {
            return ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Unchanged).Where(e => !e.IsRelationship).Select(e => e.Entity).OfType<T>();
        }

        /// <summary>
        /// Writes each unsaved change to the console: its state, the entity and, for a modified
        /// one, the properties changed with their original and current values.
        /// </summary>
        public void WriteChangesToConsole()
        {
            foreach (ObjectStateEntry entry in ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Modified | EntityState.Deleted).Where(e => !e.IsRelationship))
            {
                Console.WriteLine("{0} {1} {2}", entry.State, entry.Entity.GetType().Name, entry.Entity);
                if (entry.State == EntityState.Modified)
                {
                    foreach (string name in entry.GetModifiedProperties())
                    {
                        Console.WriteLine("\t{0}: {1} -> {2}", name, entry.OriginalValues[name], entry.CurrentValues[name]);
                    }
                }
            }
        }

        public void Initialise(bool isReadOnly)
        {
            if (Connection.State != System.Data.ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        public void Shutdown()
        {
            Dispose();
        }

        #region Tax periods

        /// <summary>
        /// The tax weeks of the payroll year: seven-day weeks from its start, the 53rd holding the
        /// last day or two of the year.
        /// </summary>
        public static List<TaxWeek> TaxWeeks => _taxWeeks ?? (_taxWeeks = Enumerable.Range(1, 53).Select(e => new TaxWeek(e, Constants.StartOfPayrollCalendar.AddDays(7 * (e - 1)))).ToList());
        private static List<TaxWeek> _taxWeeks;

        /// <summary>
        /// The tax months of the payroll year, 6th to 5th.
        /// </summary>
        public static List<TaxMonth> TaxMonths => _taxMonths ?? (_taxMonths = Enumerable.Range(1, 12).Select(e => new TaxMonth(e, Constants.StartOfPayrollCalendar.AddMonths(e - 1))).ToList());
        private static List<TaxMonth> _taxMonths;

        /// <summary>
        /// The latest tax month in which closed subcontractor payslips fall, or null.
        /// </summary>
        public TaxMonth GetLastMonthWithClosedSubcontractorPayslips()
        {
            return TaxMonths.LastOrDefault(e => e.HasClosedSubcontractorPayslipsOfAnyPeriodType(this));
        }

        #endregion

        #region Options

        // The members of each choice with the description shown for it, in declaration order.

        public static List<KeyValuePair<NominalLedgerMappingTarget, string>> NominalLedgerMappingTargetOptions => EnumUtilities.GetValuesAndDescriptions<NominalLedgerMappingTarget>();

        /// <summary>
        /// The repetitions an item can be given without a date: this period only, or until removed.
        /// </summary>
        public static List<KeyValuePair<RepetitionMethod, string>> RepetitionMethodBasicOptions => EnumUtilities.GetValuesAndDescriptions<RepetitionMethod>().Where(e => e.Key != RepetitionMethod.RepeatUntilDate).ToList();

        public static List<KeyValuePair<Country, string>> CountryOptions => EnumUtilities.GetValuesAndDescriptions<Country>();

        public static List<KeyValuePair<PaymentMethod, string>> PaymentMethodOptions => EnumUtilities.GetValuesAndDescriptions<PaymentMethod>();

        public static List<KeyValuePair<NationalInsuranceTable, string>> NationalInsuranceTableOptions => EnumUtilities.GetValuesAndDescriptions<NationalInsuranceTable>();

        public static List<KeyValuePair<SubcontractorTaxPaymentStatus, string>> SubcontractorTaxPaymentStatusOptions => EnumUtilities.GetValuesAndDescriptions<SubcontractorTaxPaymentStatus>();

        public static List<KeyValuePair<FpsPayrollIdChange, string>> FpsPayrollIdChangeOptions => EnumUtilities.GetValuesAndDescriptions<FpsPayrollIdChange>();

        public static List<KeyValuePair<BenefitTaxAccountingMethod, string>> BenefitTaxAccountingMethodOptions => EnumUtilities.GetValuesAndDescriptions<BenefitTaxAccountingMethod>();

        public static List<KeyValuePair<MinimumWageProfile, string>> MinimumWageProfileOptions => EnumUtilities.GetValuesAndDescriptions<MinimumWageProfile>();

        public static List<PayDateOffsetRuleOption> PayDateOffsetRuleOptions => EnumUtilities.GetValuesAndDescriptions<PayDateOffsetRule>()
            .Select(e => new PayDateOffsetRuleOption { Key = e.Key, Value = e.Value, Group = (int)e.Key < 10 ? "Period end date" : (int)e.Key < 100 ? "Week day" : (int)e.Key < 200 ? "Day of the month" : "Day of the following month" }).ToList();

        public static List<KeyValuePair<MonthlyPeriodEndDateRule, string>> MonthlyPeriodEndDateRuleOptions => EnumUtilities.GetValuesAndDescriptions<MonthlyPeriodEndDateRule>();

        public static List<TaxReliefMethodOption> TaxReliefMethodOptions => TaxReliefMethodOption.GetOptions();

        #endregion

        #region Statics

        /// <summary>
        /// The connection string of a data file: the metadata embedded in this assembly, the SQLite
        /// provider and the file as data source.
        /// </summary>
        public static string GetConnectionString(string filePath)
        {
            return string.Format("metadata=res://{0}/BrightPay.csdl|res://{0}/BrightPay.ssdl|res://{0}/BrightPay.msl;provider={1};provider connection string=\"data source={2}\"", typeof(Entities).Assembly.GetName().Name, ProviderInvariantName, FormatAsSQLiteDataSource(filePath));
        }

        public static Entities FromFile(string filePath)
        {
            return new Entities(GetConnectionString(filePath));
        }

        /// <summary>
        /// Creates a new data file holding the schema, then the employer and every item of the
        /// given collections (items of types the model does not hold are skipped).
        /// </summary>
        public static void CreateDataFile(string filePath, Employer employer, params IEnumerable[] collections)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            SQLiteConnection.CreateFile(filePath);

            string schema;
            using (Stream stream = typeof(Entities).Assembly.GetManifestResourceStream("BrightPay.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                schema = reader.ReadToEnd();
            }

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + FormatAsSQLiteDataSource(filePath)))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }

            using (Entities entities = FromFile(filePath))
            {
                entities.Employers.AddObject(employer);

                foreach (IEnumerable collection in (collections ?? new IEnumerable[0]).Where(e => e != null))
                {
                    foreach (object item in collection.Cast<object>().ToList())
                    {
                        string entitySetName = item == null || employer.Equals(item) ? null : GetEntitySetName(entities, item.GetType());
                        if (entitySetName == null)
                        {
                            continue;
                        }

                        if (item is IEntityWithChangeTracker && ((EntityObject)item).EntityState == EntityState.Detached)
                        {
                            entities.AddObject(entitySetName, item);
                        }
                    }
                }

                entities.SaveChanges();
            }
        }

        private static string GetEntitySetName(Entities entities, Type type)
        {
            return entities.MetadataWorkspace.GetEntityContainer(entities.DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace).BaseEntitySets.FirstOrDefault(e => e.ElementType.Name == type.Name)?.Name;
        }

        /// <summary>
        /// The doubled UNC prefix is undone again in FilePath. Each option is joined with exactly one
        /// ";" whether or not the input already ends in one.
        /// </summary>
        public static string FormatAsSQLiteDataSource(string dataSource, bool isUtcEnforced = true, int pageSize = 1024)
        {
            if (dataSource.StartsWith(@"\\") && !dataSource.StartsWith(@"\\\\"))
            {
                dataSource = @"\\" + dataSource;
            }

            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "Page Size=" + pageSize.ToString(CultureInfo.InvariantCulture);
            dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "FailIfMissing=True";
            if (isUtcEnforced)
            {
                dataSource = dataSource + (dataSource.EndsWith(";") ? string.Empty : ";") + "DateTimeKind=Utc";
            }

            return dataSource;
        }

        /// <summary>
        /// The context an attached entity belongs to, found through its first relationship end; for
        /// an entity without relationships, through the entities that carry their context.
        /// </summary>
        public static Entities GetContext(IEntityWithRelationships entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (entity is IEntityWithContext withContext && withContext.Context != null)
            {
                return withContext.Context;
            }

            var relatedEnd = entity.RelationshipManager.GetAllRelatedEnds().FirstOrDefault();

            if (relatedEnd == null)
            {
                throw new Exception("No relationships found");
            }

            var query = relatedEnd.CreateSourceQuery() as ObjectQuery;

            if (query == null)
            {
                throw new Exception("The entity is detached");
            }

            return query.Context as Entities;
        }

        #endregion
    }
}
