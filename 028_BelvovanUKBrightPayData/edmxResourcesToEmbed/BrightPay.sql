-- The tables of a UK data file (written by tools/ModelWriter.cs from the entity classes).
CREATE TABLE [Additions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeEmployerRefundAmount] decimal NOT NULL,
    [AeIsAmountOverridden] bit NOT NULL,
    [AeRefundTaxReliefMethod] int NOT NULL,
    [Amount] decimal NOT NULL,
    [Attributes] nvarchar,
    [CalculationMethod] int NOT NULL,
    [Description] nvarchar,
    [DescriptionOnPayslip] nvarchar,
    [IsCisDeductionDeducted] bit NOT NULL,
    [IsContributesToMinimumWageGross] bit NOT NULL,
    [IsEmployeePensionDeducted] bit NOT NULL,
    [IsEmployerPensionDeducted] bit NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsNotional] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [IsVisibleOnPayslip] bit NOT NULL,
    [IsZeroisedWhenRepeated] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [PercentageAmount] decimal NOT NULL,
    [RepeatToDate] datetime,
    [RepetitionMethod] int NOT NULL,
    [SubcontractorPayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [AdditionalPaternityLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ActualBirthDate] datetime,
    [AdditionalEarningsRecords] nvarchar,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [ExpectedBirthDate] datetime NOT NULL,
    [ExpectedWeekOfChildbirth] datetime NOT NULL,
    [IsMotherDeceased] bit NOT NULL,
    [IsStatutoryPaySettingsLocked] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [LastDayOfMpp] datetime NOT NULL,
    [MotherReturnToWorkDate] datetime,
    [NumberOfWeeksOfMppRemaining] int NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal NOT NULL,
    [PartnerMiddleName] nvarchar,
    [PartnerName] nvarchar,
    [PartnerNationalInsuranceNumber] nvarchar,
    [PartnerSurname] nvarchar,
    [QualifyingWeek] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryMaternityPayEndDate] datetime NOT NULL,
    [StatutoryMaternityPayStartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [AdditionalPaternityLeavesForAdoption] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalEarningsRecords] nvarchar,
    [AdopterReturnToWorkDate] datetime,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [IsAdopterDeceased] bit NOT NULL,
    [IsStatutoryPaySettingsLocked] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [LastDayOfApp] datetime NOT NULL,
    [MatchingDate] datetime NOT NULL,
    [MatchingWeek] datetime NOT NULL,
    [NumberOfWeeksOfAppRemaining] int NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal NOT NULL,
    [PartnerMiddleName] nvarchar,
    [PartnerName] nvarchar,
    [PartnerNationalInsuranceNumber] nvarchar,
    [PartnerSurname] nvarchar,
    [PlacementDate] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryAdoptionPayEndDate] datetime NOT NULL,
    [StatutoryAdoptionPayStartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [AdditionalStatutoryPaternityPayForAdoptionPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalPaternityLeaveForAdoptionId] integer NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([AdditionalPaternityLeaveForAdoptionId]) REFERENCES [AdditionalPaternityLeavesForAdoption] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociations] (
    [AdditionalStatutoryPaternityPayForAdoptionPaymentId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([AdditionalStatutoryPaternityPayForAdoptionPaymentId], [DepartmentId]),
    FOREIGN KEY ([AdditionalStatutoryPaternityPayForAdoptionPaymentId]) REFERENCES [AdditionalStatutoryPaternityPayForAdoptionPayments] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [AdditionalStatutoryPaternityPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalPaternityLeaveId] integer NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([AdditionalPaternityLeaveId]) REFERENCES [AdditionalPaternityLeaves] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [AdditionalStatutoryPaternityPayPaymentDepartmentAssociations] (
    [AdditionalStatutoryPaternityPayPaymentId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([AdditionalStatutoryPaternityPayPaymentId], [DepartmentId]),
    FOREIGN KEY ([AdditionalStatutoryPaternityPayPaymentId]) REFERENCES [AdditionalStatutoryPaternityPayPayments] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [AdditionDepartmentAssociations] (
    [AdditionId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([AdditionId], [DepartmentId]),
    FOREIGN KEY ([AdditionId]) REFERENCES [Additions] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [AdditionTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [CalculationMethod] int NOT NULL,
    [Guid] nvarchar NOT NULL,
    [ImportedId] integer,
    [IsAvailableToSubcontractors] bit NOT NULL,
    [IsCisDeductionDeducted] bit NOT NULL,
    [IsContributesToMinimumWageGross] bit NOT NULL,
    [IsEmployeePensionDeducted] bit NOT NULL,
    [IsEmployerPensionDeducted] bit NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsNotional] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [Name] nvarchar NOT NULL,
    [RepetitionMethod] int NOT NULL
);
CREATE TABLE [AdoptionLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [AeAccounts] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ApiUserId] nvarchar,
    [Attributes] nvarchar,
    [EncryptedApiPassword] nvarchar,
    [EnrolmentSubmissionStatus] int NOT NULL,
    [Guid] nvarchar,
    [IsIgnoringValidateSetupErrors] bit NOT NULL,
    [Reference] nvarchar,
    [SubmissionMethod] int NOT NULL,
    [Type] int NOT NULL
);
CREATE TABLE [AeAccountFieldValues] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer,
    [Field] int NOT NULL,
    [PayslipId] integer,
    [Value] nvarchar,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [AeContributions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeContributionsSubmissionId] integer,
    [AeQualifyingSchemeId] integer,
    [IsCisError] bit NOT NULL,
    [SubmissionDate] datetime,
    [SubmissionStatus] int NOT NULL,
    FOREIGN KEY ([AeContributionsSubmissionId]) REFERENCES [AeContributionsSubmissions] ([Id]),
    FOREIGN KEY ([AeQualifyingSchemeId]) REFERENCES [AeQualifyingSchemes] ([Id])
);
CREATE TABLE [AeContributionsSubmissions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeAccountId] integer NOT NULL,
    [Attributes] nvarchar,
    [PeriodId] integer,
    [Status] int NOT NULL,
    [TaxPeriodNumber] int,
    [TaxPeriodTypeId] int,
    FOREIGN KEY ([AeAccountId]) REFERENCES [AeAccounts] ([Id]),
    FOREIGN KEY ([PeriodId]) REFERENCES [Periods] ([Id])
);
CREATE TABLE [AeEnrolments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeQualifyingSchemeId] integer,
    [AssessmentDate] datetime,
    [Attributes] nvarchar,
    [CessationDate] datetime,
    [CloudEnrolmentLetterAvailabilityDate] datetime,
    [CloudPostponementLetterAvailabilityDate] datetime,
    [DeferralDate] datetime,
    [EmployeeId] integer NOT NULL,
    [EnrolmentDate] datetime,
    [ExternalIdentifier] nvarchar,
    [ImportedId] integer,
    [IsEnrolmentLetterSent] bit NOT NULL,
    [IsPostponementLetterSent] bit NOT NULL,
    [IsStartedInPreviousYear] bit NOT NULL,
    [JoinDate] datetime,
    [OptInDate] datetime,
    [OptOutDate] datetime,
    [OptOutReference] nvarchar,
    [OverridingAeWorkerCategory] int,
    [SubmissionDate] datetime,
    [SubmissionStatus] int NOT NULL,
    FOREIGN KEY ([AeQualifyingSchemeId]) REFERENCES [AeQualifyingSchemes] ([Id]),
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [AeQualifyingSchemes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeAccountId] integer,
    [AeContributionLevel] int NOT NULL,
    [AeEarningsBasis] int NOT NULL,
    [DefaultEmployeeContributionFixedAmount] decimal,
    [DefaultEmployerContributionFixedAmount] decimal,
    [Guid] nvarchar,
    [ImportedId] integer,
    [Name] nvarchar NOT NULL,
    [Nest_PaymentInstructions] nvarchar,
    [OverridingQualifyingEarningsLowerLimit] decimal,
    [OverridingQualifyingEarningsUpperLimit] decimal,
    [Phase1EmployeeContributionRate] decimal NOT NULL,
    [Phase1EmployerContributionRate] decimal NOT NULL,
    [Phase2EmployeeContributionRate] decimal NOT NULL,
    [Phase2EmployerContributionRate] decimal NOT NULL,
    [Phase3EmployeeContributionRate] decimal NOT NULL,
    [Phase3EmployerContributionRate] decimal NOT NULL,
    [Reference] nvarchar,
    FOREIGN KEY ([AeAccountId]) REFERENCES [AeAccounts] ([Id])
);
CREATE TABLE [AeQualifyingSchemeDeductions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeQualifyingSchemeId] integer NOT NULL,
    [EmployeeAdditionalVoluntaryContribution] decimal NOT NULL,
    [EmployeeAdditionalVoluntaryContributionAmount] decimal NOT NULL,
    [EmployeeAdditionalVoluntaryContributionType] int NOT NULL,
    [EmployeeContribution] decimal NOT NULL,
    [EmployeeContributionAmount] decimal NOT NULL,
    [EmployeeContributionType] int NOT NULL,
    [EmployerAdditionalVoluntaryContribution] decimal NOT NULL,
    [EmployerAdditionalVoluntaryContributionAmount] decimal NOT NULL,
    [EmployerAdditionalVoluntaryContributionType] int NOT NULL,
    [EmployerContribution] decimal NOT NULL,
    [EmployerContributionAmount] decimal NOT NULL,
    [EmployerContributionType] int NOT NULL,
    [EmployerQualifyingEarnings] decimal NOT NULL,
    [IsAdditionalVoluntaryContributionEnabled] bit NOT NULL,
    [IsAdditionalVoluntaryContributionRepeated] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [QualifyingEarnings] decimal NOT NULL,
    [TaxReliefMethod] int NOT NULL,
    FOREIGN KEY ([AeQualifyingSchemeId]) REFERENCES [AeQualifyingSchemes] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [AeQualifyingSchemeDeductionDepartmentAssociations] (
    [AeQualifyingSchemeDeductionId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([AeQualifyingSchemeDeductionId], [DepartmentId]),
    FOREIGN KEY ([AeQualifyingSchemeDeductionId]) REFERENCES [AeQualifyingSchemeDeductions] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [AeWebServiceMessages] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeWebServiceThreadId] integer NOT NULL,
    [Attributes] nvarchar,
    [Content] nvarchar,
    [Date] datetime NOT NULL,
    FOREIGN KEY ([AeWebServiceThreadId]) REFERENCES [AeWebServiceThreads] ([Id])
);
CREATE TABLE [AeWebServiceThreads] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeAccountId] integer,
    [AeContributionsSubmissionId] integer,
    [IsComplete] bit NOT NULL,
    [Type] int NOT NULL,
    FOREIGN KEY ([AeAccountId]) REFERENCES [AeAccounts] ([Id]),
    FOREIGN KEY ([AeContributionsSubmissionId]) REFERENCES [AeContributionsSubmissions] ([Id])
);
CREATE TABLE [AttachmentOrders] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [CumulativeAmount] decimal NOT NULL,
    [DateMade] datetime,
    [DateReceived] datetime,
    [Description] nvarchar,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime,
    [IsComplete] bit NOT NULL,
    [IsTotalAmountApplicable] bit NOT NULL,
    [Notes] nvarchar,
    [Reference] nvarchar,
    [StartDate] datetime,
    [StartingCumulativeAmount] decimal NOT NULL,
    [StartingDailyAmount] decimal NOT NULL,
    [StartingEarningsShortfall] decimal NOT NULL,
    [StartingIsFixedAmount] bit NOT NULL,
    [StartingIsLiableToAdminCharge] bit NOT NULL,
    [StartingIsPercentageProtectedEarnings] bit NOT NULL,
    [StartingIsPriority] bit NOT NULL,
    [StartingIsStandalone] bit NOT NULL,
    [StartingPeriodAmount] decimal NOT NULL,
    [StartingProtectedEarnings] decimal NOT NULL,
    [StartingShortfall] decimal NOT NULL,
    [TotalAmount] decimal NOT NULL,
    [Type] int NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [AttachmentOrderDeductions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [BankAccounts] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AccountName] nvarchar,
    [AccountNumber] nvarchar,
    [BacsFileName] nvarchar,
    [BacsFileNumber] int NOT NULL,
    [Bank] nvarchar,
    [BankFileTemplateName] nvarchar,
    [Branch] nvarchar,
    [IsPrimary] bit NOT NULL,
    [Reference] nvarchar,
    [SortCode] nvarchar,
    [UserId] nvarchar,
    [VolumeId] nvarchar
);
CREATE TABLE [Benefits] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [DateSubmitted] datetime,
    [DateUpdated] datetime,
    [EmployeeId] integer NOT NULL,
    [IsAmended] bit NOT NULL,
    [Repetition] int NOT NULL,
    [TaxAccountingMethod] int NOT NULL,
    [Type] int NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [BenefitPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [BenefitId] integer,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([BenefitId]) REFERENCES [Benefits] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [BenefitProperties] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [BenefitId] integer NOT NULL,
    [BooleanValue] bit,
    [DateValue] datetime,
    [DecimalValue] decimal,
    [Name] nvarchar NOT NULL,
    [Order] int NOT NULL,
    [StringValue] nvarchar,
    FOREIGN KEY ([BenefitId]) REFERENCES [Benefits] ([Id])
);
CREATE TABLE [DailyPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [CustomDescription] nvarchar,
    [CustomIsOvertime] bit,
    [CustomRate] decimal,
    [DailyRateId] integer,
    [Days] decimal NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [IsUsingStandardRate] bit NOT NULL,
    [Multiplier] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [Rate] decimal NOT NULL,
    [SubcontractorPayslipId] integer,
    FOREIGN KEY ([DailyRateId]) REFERENCES [DailyRates] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [DailyPaymentDepartmentAssociations] (
    [DailyPaymentId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DailyPaymentId], [DepartmentId]),
    FOREIGN KEY ([DailyPaymentId]) REFERENCES [DailyPayments] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [DailyRates] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Description] nvarchar,
    [EmployeeId] integer,
    [Guid] nvarchar NOT NULL,
    [ImportedId] integer,
    [IsAccrueAnnualLeave] bit NOT NULL,
    [IsAvailableToEmployees] bit NOT NULL,
    [IsAvailableToSubcontractors] bit NOT NULL,
    [IsCisDeductionDeducted] bit NOT NULL,
    [IsContributesToMinimumWageGross] bit NOT NULL,
    [IsEmployeePensionDeducted] bit NOT NULL,
    [IsEmployerPensionDeducted] bit NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsOvertime] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [Rate] decimal NOT NULL,
    [SubcontractorId] integer,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [DataTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [Days] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Date] datetime NOT NULL,
    [EmployeeId] integer NOT NULL,
    [IsKeepInTouchDay] bit NOT NULL,
    [IsParentingLeave] bit NOT NULL,
    [IsSspPayDay] bit NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [Deductions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [CalculationMethod] int NOT NULL,
    [Description] nvarchar,
    [DescriptionOnPayslip] nvarchar,
    [IsDeductedBeforeCisDeduction] bit NOT NULL,
    [IsDeductedBeforeEmployeePension] bit NOT NULL,
    [IsDeductedBeforeEmployerPension] bit NOT NULL,
    [IsDeductedBeforeNationalInsurance] bit NOT NULL,
    [IsDeductedBeforePaye] bit NOT NULL,
    [IsVisibleOnPayslip] bit NOT NULL,
    [IsZeroisedWhenRepeated] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [PercentageAmount] decimal NOT NULL,
    [RepeatToDate] datetime,
    [RepetitionMethod] int NOT NULL,
    [SubcontractorPayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [DeductionDepartmentAssociations] (
    [DeductionId] integer NOT NULL,
    [DepartmentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DeductionId], [DepartmentId]),
    FOREIGN KEY ([DeductionId]) REFERENCES [Deductions] ([Id]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id])
);
CREATE TABLE [DeductionTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [CalculationMethod] int NOT NULL,
    [Guid] nvarchar NOT NULL,
    [ImportedId] integer,
    [IsAvailableToSubcontractors] bit NOT NULL,
    [IsDeductedBeforeCisDeduction] bit NOT NULL,
    [IsDeductedBeforeEmployeePension] bit NOT NULL,
    [IsDeductedBeforeEmployerPension] bit NOT NULL,
    [IsDeductedBeforeNationalInsurance] bit NOT NULL,
    [IsDeductedBeforePaye] bit NOT NULL,
    [Name] nvarchar NOT NULL,
    [RepetitionMethod] int NOT NULL
);
CREATE TABLE [Departments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ImportedId] integer,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [EmailAddresses] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer,
    [IsPrimary] bit NOT NULL,
    [SubcontractorId] integer,
    [Type] nvarchar,
    [Value] nvarchar,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [EmergencyContacts] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Address] nvarchar,
    [EmployeeId] integer NOT NULL,
    [IsPrimary] bit NOT NULL,
    [MobileNumber] nvarchar,
    [Name] nvarchar,
    [Notes] nvarchar,
    [PhoneNumber] nvarchar,
    [Relationship] nvarchar,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [Employees] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ActualDirectorStartDate] datetime,
    [AddressLine1] nvarchar,
    [AddressLine2] nvarchar,
    [AddressLine3] nvarchar,
    [AddressLine4] nvarchar,
    [AnnualLeaveEntitlementCalculationMethod] int NOT NULL,
    [AnnualRate] decimal,
    [Attributes] nvarchar,
    [CloudIsConfidential] bit NOT NULL,
    [CloudIsSelfServiceEnabled] bit NOT NULL,
    [CountryId] int NOT NULL,
    [DailyRate] decimal NOT NULL,
    [DateOfBirth] datetime,
    [DirectorEndDate] datetime,
    [DirectorStartDate] datetime,
    [DocumentPassword] nvarchar,
    [EmailAddress] nvarchar,
    [EmploymentArrangements] nvarchar,
    [FlexibleDrawdownNonTaxablePayment] decimal NOT NULL,
    [FlexibleDrawdownTaxablePayment] decimal NOT NULL,
    [ForeignCountry] nvarchar,
    [FpsPaymentFrequency] nvarchar,
    [FpsPayrollId] nvarchar,
    [FpsPayrollIdChange] int NOT NULL,
    [GenderId] integer NOT NULL,
    [Guid] nvarchar NOT NULL,
    [HourlyRate] decimal NOT NULL,
    [HoursWorkedStatus] int NOT NULL,
    [ImportedPayslipData] nvarchar,
    [IsDeceased] bit NOT NULL,
    [IsDirectorDuringYear] bit NOT NULL,
    [IsFlexibleDrawdown] bit NOT NULL,
    [IsFlexiblyAccessingPensionRights] bit NOT NULL,
    [IsFridayWorked] bit NOT NULL,
    [IsIrregularPaymentPattern] bit NOT NULL,
    [IsLeaver] bit NOT NULL,
    [IsLeaverDetailsSent] bit NOT NULL,
    [IsMondayWorked] bit NOT NULL,
    [IsNonIndividual] bit NOT NULL,
    [IsOffPayrollWorker] bit NOT NULL,
    [IsPensionCommencementExcessLumpSum] bit NOT NULL,
    [IsPensionDeathBenefit] bit NOT NULL,
    [IsPeriodOneBasis] bit NOT NULL,
    [IsSaturdayWorked] bit NOT NULL,
    [IsSeriousIllHealthLumpSum] bit NOT NULL,
    [IsStandAloneLumpSum] bit NOT NULL,
    [IsStarter] bit NOT NULL,
    [IsStarterDetailsSent] bit NOT NULL,
    [IsStarterInArrears] bit NOT NULL,
    [IsSundayWorked] bit NOT NULL,
    [IsThursdayWorked] bit NOT NULL,
    [IsTrivialCommutationPayment] bit NOT NULL,
    [IsTuesdayWorked] bit NOT NULL,
    [IsUsingAlternateDirectorNICalculation] bit NOT NULL,
    [IsWednesdayWorked] bit NOT NULL,
    [JobTitle] nvarchar,
    [LastUsedFpsPayrollId] nvarchar,
    [LeaveDate] datetime,
    [LeaveYearStartDay] int NOT NULL,
    [MaritalStatus] int NOT NULL,
    [MedicalInformation] nvarchar,
    [MiddleName] nvarchar,
    [MinimumWageProfile] int NOT NULL,
    [Name] nvarchar NOT NULL,
    [NationalInsuranceAge] int NOT NULL,
    [NationalInsuranceCircumstance] int NOT NULL,
    [NationalInsuranceLocation] int NOT NULL,
    [NationalInsuranceNumber] nvarchar,
    [NationalInsuranceTable] int NOT NULL,
    [Nationality] nvarchar,
    [NextReviewDate] datetime,
    [Notes] nvarchar,
    [OldFpsPayrollId] nvarchar,
    [P14_PostgraduateLoan] decimal NOT NULL,
    [P14_Sap] decimal NOT NULL,
    [P14_Shpp] decimal NOT NULL,
    [P14_Smp] decimal NOT NULL,
    [P14_Sncp] decimal NOT NULL,
    [P14_Spbp] decimal NOT NULL,
    [P14_Spp] decimal NOT NULL,
    [P14_Ssp] decimal NOT NULL,
    [P14_StudentLoan] decimal NOT NULL,
    [P14_Tax] decimal NOT NULL,
    [P14_TaxablePay] decimal NOT NULL,
    [P14_TotalNICs] decimal NOT NULL,
    [PassportNumber] nvarchar,
    [PaymentBankAccountName] nvarchar,
    [PaymentBankAccountNumber] nvarchar,
    [PaymentBankBacsHash] nvarchar,
    [PaymentBankBranch] nvarchar,
    [PaymentBankName] nvarchar,
    [PaymentBankReference] nvarchar,
    [PaymentBankSortCode] nvarchar,
    [PaymentCalculationMethod] int NOT NULL,
    [PaymentMethod] int NOT NULL,
    [PeriodRate] decimal,
    [PeriodTypeId] integer,
    [PostCode] nvarchar,
    [PostgraduateLoanPlan] int NOT NULL,
    [PostgraduateLoanStartDate] datetime,
    [PostgraduateLoanStopDate] datetime,
    [PreviousEmploymentCumulativePay] decimal NOT NULL,
    [PreviousEmploymentCumulativeTax] decimal NOT NULL,
    [StartDate] datetime,
    [StarterDeclaration] int,
    [StartingCumulativeBenefitsCashEquivalent] decimal NOT NULL,
    [StartingCumulativeCostToEmployer] decimal NOT NULL,
    [StartingCumulativeEmployeeAdditionalVoluntaryPension] decimal NOT NULL,
    [StartingCumulativeEmployeePension] decimal NOT NULL,
    [StartingCumulativeEmployeePensionablePay] decimal NOT NULL,
    [StartingCumulativeEmployerAdditionalVoluntaryPension] decimal NOT NULL,
    [StartingCumulativeEmployerNIClass1aContribution] decimal NOT NULL,
    [StartingCumulativeEmployerPension] decimal NOT NULL,
    [StartingCumulativeEmployerPensionablePay] decimal NOT NULL,
    [StartingCumulativeFreePay] decimal NOT NULL,
    [StartingCumulativeGrossPay] decimal NOT NULL,
    [StartingCumulativeNetPay] decimal NOT NULL,
    [StartingCumulativePay] decimal NOT NULL,
    [StartingCumulativePostgraduateLoanDeduction] decimal NOT NULL,
    [StartingCumulativeSportingTestimonialPayments] decimal NOT NULL,
    [StartingCumulativeStatutoryAdoptionPay] decimal NOT NULL,
    [StartingCumulativeStatutoryMaternityPay] decimal NOT NULL,
    [StartingCumulativeStatutoryNeonatalCarePay] decimal NOT NULL,
    [StartingCumulativeStatutoryParentalBereavementPay] decimal NOT NULL,
    [StartingCumulativeStatutoryPaternityPay] decimal NOT NULL,
    [StartingCumulativeStatutorySharedParentalPay] decimal NOT NULL,
    [StartingCumulativeStatutorySickPay] decimal NOT NULL,
    [StartingCumulativeStudentLoanDeduction] decimal NOT NULL,
    [StartingCumulativeTax] decimal NOT NULL,
    [StartingCumulativeTaxablePay] decimal NOT NULL,
    [StartingCumulativeTerminationAwards] decimal NOT NULL,
    [StartingSalary] nvarchar,
    [StudentLoanPlan] int NOT NULL,
    [StudentLoanStartDate] datetime,
    [StudentLoanStopDate] datetime,
    [Surname] nvarchar NOT NULL,
    [TaxCode] nvarchar,
    [Title] nvarchar,
    [TrivialCommutationPaymentA] decimal NOT NULL,
    [TrivialCommutationPaymentB] decimal NOT NULL,
    [TrivialCommutationPaymentC] decimal NOT NULL,
    [WorkplacePostcode] nvarchar,
    [WorksNumber] nvarchar,
    FOREIGN KEY ([PeriodTypeId]) REFERENCES [PeriodTypes] ([Id])
);
CREATE TABLE [EmployeeDepartmentAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [DepartmentId] integer NOT NULL,
    [EmployeeId] integer NOT NULL,
    [IsPrimary] bit NOT NULL,
    [Weighting] decimal NOT NULL,
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [EmployeeNationalInsuranceTableSummaries] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [EmployeePeriodTypeAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [Employers] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AccountsOfficeReference] nvarchar,
    [AdditionDescriptionOnPayslip] nvarchar NOT NULL,
    [AddressLine1] nvarchar,
    [AddressLine2] nvarchar,
    [AddressLine3] nvarchar,
    [AddressLine4] nvarchar,
    [AeDuty] int NOT NULL,
    [AeIsCanOptInLetterFlagEnabled] bit NOT NULL,
    [AeIsEnrolmentLetterFlagEnabled] bit NOT NULL,
    [AeIsExempt] bit NOT NULL,
    [AeIsPostponementLetterFlagEnabled] bit NOT NULL,
    [AeLetterDateDisplay] int NOT NULL,
    [AeLetterEmployerLogoDisplay] int,
    [AeLetterEmployerNameDisplay] int,
    [AeLetterPaddingLines] int NOT NULL,
    [AeLetterSalutation] nvarchar,
    [AeLetterSignatory] nvarchar,
    [AeMostRecentRegistrationDate] datetime,
    [AeReenrolmentDate] datetime,
    [AeStagingDate] datetime,
    [AnnualLeaveWeeksAllowance] decimal NOT NULL,
    [Attributes] nvarchar,
    [BenefitTaxAccountingMethod] int NOT NULL,
    [ClientContactEmail] nvarchar,
    [ClientContactEmailAlt] nvarchar,
    [ClientContactName] nvarchar,
    [ClientContactNameAlt] nvarchar,
    [ClientContactPhone] nvarchar,
    [ClientContactPhoneAlt] nvarchar,
    [ClientDueDate] datetime,
    [ClientIsFinalFpsDone] bit NOT NULL,
    [ClientIsP11dDone] bit NOT NULL,
    [ClientIsP60Done] bit NOT NULL,
    [ClientLabelColour] nvarchar,
    [ClientManager] nvarchar,
    [ClientNotes] nvarchar,
    [ClientStatus] nvarchar,
    [CloudBenefitsStatementAvailability] int NOT NULL,
    [CloudBenefitsStatementAvailabilityDay] int NOT NULL,
    [CloudBenefitsStatementAvailabilityTime] nvarchar NOT NULL,
    [CloudId] nvarchar,
    [CloudIsLinkReminderDisabled] bit NOT NULL,
    [CloudPayslipAvailability] int NOT NULL,
    [CloudPayslipAvailabilityDay] int NOT NULL,
    [CloudPayslipAvailabilityTime] nvarchar NOT NULL,
    [CloudRequestSequence] integer NOT NULL,
    [CloudYearEndStatementAvailability] int NOT NULL,
    [CloudYearEndStatementAvailabilityDay] int NOT NULL,
    [CloudYearEndStatementAvailabilityTime] nvarchar NOT NULL,
    [CotaxReference] nvarchar,
    [Crn] nvarchar,
    [DailyPaymentDescriptionOnPayslip] nvarchar NOT NULL,
    [DeductionDescriptionOnPayslip] nvarchar NOT NULL,
    [EmployerPayeOfficeNumber] nvarchar,
    [EmployerPayeReferenceNumber] nvarchar,
    [EmploymentAllowanceLimit] decimal NOT NULL,
    [EncryptedClientPassword] nvarchar,
    [FinalisedTo] nvarchar,
    [Guid] nvarchar NOT NULL,
    [HmrcPassword] nvarchar,
    [HmrcSenderId] nvarchar,
    [HourlyPaymentDescriptionOnPayslip] nvarchar NOT NULL,
    [IsClaimingEmploymentAllowance] bit NOT NULL,
    [IsEmploymentAllowancePromptEnabled] bit NOT NULL,
    [IsExcludeZeroAmountsInCis300] bit NOT NULL,
    [IsMinimumWageFlagEnabled] bit NOT NULL,
    [IsRandomlyGenerated] bit NOT NULL,
    [IsSmallEmployersRelief] bit NOT NULL,
    [IsUsingAlternateSickPayScheme] bit NOT NULL,
    [IsWorksNumbersGenerated] bit NOT NULL,
    [IsZeroPayTaxRefundWithheld] bit NOT NULL,
    [Logo] blob,
    [MinimumWageProfile] int NOT NULL,
    [Name] nvarchar NOT NULL,
    [NumberOfAnnualLeaveDaysInYear] decimal NOT NULL,
    [NumberOfHoursInDay] decimal NOT NULL,
    [P11DEmailBody] nvarchar,
    [P11DEmailSubject] nvarchar,
    [P11DExportFileName] nvarchar NOT NULL,
    [P45EmailBody] nvarchar,
    [P45EmailSubject] nvarchar,
    [P45EmailTemplate] nvarchar NOT NULL,
    [P45ExportFileName] nvarchar NOT NULL,
    [P45ExportTemplate] nvarchar NOT NULL,
    [P45IsPart1AIncluded] bit NOT NULL,
    [P45IsPart1Included] bit NOT NULL,
    [P45IsPart2Included] bit NOT NULL,
    [P45IsPart3Included] bit NOT NULL,
    [P45PrintTemplate] nvarchar NOT NULL,
    [P60EmailBody] nvarchar,
    [P60EmailSubject] nvarchar,
    [P60EmailTemplate] nvarchar NOT NULL,
    [P60ExportFileName] nvarchar NOT NULL,
    [P60ExportTemplate] nvarchar NOT NULL,
    [P60IsIgnoringUnpaidEmployees] bit NOT NULL,
    [P60PrintTemplate] nvarchar NOT NULL,
    [P6OrP6BCodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [P9CodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [Password] nvarchar,
    [PayrollGivingReference] nvarchar,
    [PayslipEmailBody] nvarchar,
    [PayslipEmailCc] nvarchar,
    [PayslipEmailReplyTo] nvarchar,
    [PayslipEmailSubject] nvarchar,
    [PayslipEmailTemplate] nvarchar NOT NULL,
    [PayslipExportFileName] nvarchar NOT NULL,
    [PayslipExportTemplate] nvarchar NOT NULL,
    [PayslipIsBrightPayLogoIncluded] bit NOT NULL,
    [PayslipIsIgnoringZeroAmounts] bit NOT NULL,
    [PayslipIsIgnoringZeroPayslips] bit NOT NULL,
    [PayslipIsNotesIncluded] bit NOT NULL,
    [PayslipIsPasswordProtected] bit NOT NULL,
    [PayslipIsPayDateIncluded] bit NOT NULL,
    [PayslipPrintTemplate] nvarchar NOT NULL,
    [PeriodPaymentDescriptionOnPayslip] nvarchar NOT NULL,
    [PGL1CodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [PGL2CodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [PiecePaymentDescriptionOnPayslip] nvarchar NOT NULL,
    [PostCode] nvarchar,
    [Profile] int NOT NULL,
    [SL1CodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [SL2CodingNoticeSkipToSequenceNumber] integer NOT NULL,
    [SubcontractorP60ExportFileName] nvarchar,
    [SubcontractorPaymentMethod] int NOT NULL,
    [SubcontractorPayslipEmailBody] nvarchar,
    [SubcontractorPayslipEmailSubject] nvarchar,
    [SubcontractorPayslipEmailTemplate] nvarchar NOT NULL,
    [SubcontractorPayslipExportFileName] nvarchar,
    [SubcontractorPayslipExportTemplate] nvarchar NOT NULL,
    [SubcontractorPayslipPrintTemplate] nvarchar NOT NULL,
    [SubcontractorTaxPeriodTypeId] int NOT NULL,
    [Utr] nvarchar,
    [WorksNumberGenerationMethod] int NOT NULL,
    [WorksNumberGenerationMinLength] int NOT NULL,
    [WorksNumberGenerationMinNumber] int NOT NULL,
    [WorksNumberGenerationPrefix] nvarchar,
    [WorksNumberGenerationSuffix] nvarchar
);
CREATE TABLE [EmployerCalendarNotes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Content] nvarchar,
    [Date] datetime NOT NULL
);
CREATE TABLE [GatewayCommunicationLogs] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Date] datetime NOT NULL,
    [Description] nvarchar,
    [Log] nvarchar
);
CREATE TABLE [GatewayMessages] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Date] datetime NOT NULL,
    [GatewaySubmissionId] integer NOT NULL,
    [Name] nvarchar NOT NULL,
    [Xml] nvarchar,
    FOREIGN KEY ([GatewaySubmissionId]) REFERENCES [GatewaySubmissions] ([Id])
);
CREATE TABLE [GatewaySubmissions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Attributes] nvarchar,
    [DateCreated] datetime NOT NULL,
    [DateSubmitted] datetime,
    [ErrorInformation] nvarchar,
    [LateReportingReason] int NOT NULL,
    [ResponseContent] nvarchar,
    [Status] int NOT NULL,
    [Type] int NOT NULL,
    [Xml] nvarchar
);
CREATE TABLE [HmrcPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalAmount] decimal NOT NULL,
    [AmountPaid] decimal NOT NULL,
    [AnnualApprenticeshipLevyAllowance] decimal NOT NULL,
    [DeductionsFromSubcontractors] decimal NOT NULL,
    [IsPayingApprenticeshipLevy] bit NOT NULL,
    [OverridingPaymentAmount] decimal NOT NULL,
    [PaymentDate] datetime,
    [PeriodEndDate] datetime NOT NULL,
    [PeriodType] nvarchar NOT NULL,
    [StatutoryPayAidReceived] decimal NOT NULL,
    [TaxRefundReceived] decimal NOT NULL
);
CREATE TABLE [HolidayFunds] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar
);
CREATE TABLE [HourlyPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [CustomDescription] nvarchar,
    [CustomIsOvertime] bit,
    [CustomRate] decimal,
    [HourlyRateId] integer,
    [Hours] decimal NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [IsUsingStandardRate] bit NOT NULL,
    [Multiplier] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [Rate] decimal NOT NULL,
    [SubcontractorPayslipId] integer,
    FOREIGN KEY ([HourlyRateId]) REFERENCES [HourlyRates] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [HourlyPaymentDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [HourlyPaymentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [HourlyPaymentId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([HourlyPaymentId]) REFERENCES [HourlyPayments] ([Id])
);
CREATE TABLE [HourlyRates] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Description] nvarchar,
    [EmployeeId] integer,
    [Guid] nvarchar NOT NULL,
    [ImportedId] integer,
    [IsAccrueAnnualLeave] bit NOT NULL,
    [IsAvailableToEmployees] bit NOT NULL,
    [IsAvailableToSubcontractors] bit NOT NULL,
    [IsCisDeductionDeducted] bit NOT NULL,
    [IsContributesToMinimumWageGross] bit NOT NULL,
    [IsEmployeePensionDeducted] bit NOT NULL,
    [IsEmployerPensionDeducted] bit NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsOvertime] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [Rate] decimal NOT NULL,
    [SubcontractorId] integer,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [MaternityLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [NeonatalCareLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal NOT NULL,
    [QualifyingWeek] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [NeonatalCareLeaveBlocks] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EndDate] datetime NOT NULL,
    [NeonatalCareLeaveId] integer NOT NULL,
    [StartDate] datetime NOT NULL,
    [Tier] integer NOT NULL,
    FOREIGN KEY ([NeonatalCareLeaveId]) REFERENCES [NeonatalCareLeaves] ([Id])
);
CREATE TABLE [NominalLedgerItems] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionName] nvarchar,
    [ApiCode] nvarchar,
    [ApiDescription] nvarchar,
    [CsvCode] nvarchar,
    [CsvDescription] nvarchar,
    [DailyRateName] nvarchar,
    [DeductionName] nvarchar,
    [DepartmentId] integer,
    [HourlyRateName] nvarchar,
    [ImportedDepartmentId] integer,
    [IsDirector] bit,
    [IsVariation] bit NOT NULL,
    [NominalLedgerMappingId] integer NOT NULL,
    [Order] int NOT NULL,
    [PensionSchemeName] nvarchar,
    [PeriodRateName] nvarchar,
    [PeriodTypeId] integer,
    [PieceRateName] nvarchar,
    [SavingsSchemeName] nvarchar,
    [StatutoryPayName] nvarchar,
    [StatutorySickPayName] nvarchar,
    [Type] int NOT NULL,
    FOREIGN KEY ([NominalLedgerMappingId]) REFERENCES [NominalLedgerMappings] ([Id])
);
CREATE TABLE [NominalLedgerMappings] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ApiCustomFieldTemplates] nvarchar,
    [Attributes] nvarchar,
    [CompanyIdentifier] nvarchar,
    [CompanyName] nvarchar,
    [CsvCustomFieldTemplates] nvarchar,
    [IsAgent] bit NOT NULL,
    [IsTracking] bit NOT NULL,
    [Name] nvarchar NOT NULL,
    [Rollup] int NOT NULL,
    [SubmissionMethod] int NOT NULL,
    [Target] int NOT NULL,
    [TrackingCategoryName] nvarchar
);
CREATE TABLE [Notes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [OrdinaryPaternityLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ActualBirthDate] datetime,
    [AdditionalEarningsRecords] nvarchar,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [ExpectedBirthDate] datetime NOT NULL,
    [ExpectedWeekOfChildbirth] datetime NOT NULL,
    [IsStatutoryPaySettingsLocked] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal NOT NULL,
    [QualifyingWeek] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [OrdinaryPaternityLeavesForAdoption] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalEarningsRecords] nvarchar,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [IsStatutoryPaySettingsLocked] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [MatchingDate] datetime NOT NULL,
    [MatchingWeek] datetime NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal NOT NULL,
    [PlacementDate] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([StatutoryPaymentMethodId]) REFERENCES [StatutoryPaymentMethods] ([Id])
);
CREATE TABLE [OrdinaryStatutoryPaternityPayForAdoptionPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [OrdinaryPaternityLeaveForAdoptionId] integer NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([OrdinaryPaternityLeaveForAdoptionId]) REFERENCES [OrdinaryPaternityLeavesForAdoption] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [OrdinaryStatutoryPaternityPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [OrdinaryPaternityLeaveId] integer NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([OrdinaryPaternityLeaveId]) REFERENCES [OrdinaryPaternityLeaves] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [OrdinaryStatutoryPaternityPayPaymentDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [OrdinaryStatutoryPaternityPayPaymentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [OrdinaryStatutoryPaternityPayPaymentId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([OrdinaryStatutoryPaternityPayPaymentId]) REFERENCES [OrdinaryStatutoryPaternityPayPayments] ([Id])
);
CREATE TABLE [ParentalBereavementLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EndDate] datetime NOT NULL,
    [QualifyingWeek] datetime NOT NULL,
    [StartDate] datetime NOT NULL,
    [StatutoryPaymentMethodId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [ParentalBereavementLeaveBlocks] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EndDate] datetime NOT NULL,
    [ParentalBereavementLeaveId] integer NOT NULL,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([ParentalBereavementLeaveId]) REFERENCES [ParentalBereavementLeaves] ([Id])
);
CREATE TABLE [PastPayslips] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AeDeferralDate] datetime,
    [AeStatus] int NOT NULL,
    [AeWorkerCategory] int NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EmployeePensionablePay] decimal NOT NULL,
    [EmployerPensionablePay] decimal NOT NULL,
    [NicablePay] decimal NOT NULL,
    [NumberOfHoursWorked] decimal NOT NULL,
    [NumberOfOvertimeHoursWorked] decimal NOT NULL,
    [PayDate] datetime NOT NULL,
    [PeriodEndDate] datetime NOT NULL,
    [PeriodStartDate] datetime NOT NULL,
    [PeriodType] int NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [PaternityLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [PaternityLeavesForAdoption] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [Payslips] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdditionalPreviousTax] decimal NOT NULL,
    [AeAssessmentDate] datetime,
    [AeContributionId] integer,
    [AeDeferralDate] datetime,
    [AeEnrolmentId] integer,
    [AeStatus] int NOT NULL,
    [AeWorkerCategory] int NOT NULL,
    [BasicPay] decimal NOT NULL,
    [CloudAvailabilityDate] datetime,
    [CumulativeCostToEmployer] decimal NOT NULL,
    [CumulativeEmployeeAdditionalVoluntaryPension] decimal NOT NULL,
    [CumulativeEmployeeBeforeTaxPension] decimal NOT NULL,
    [CumulativeEmployeePension] decimal NOT NULL,
    [CumulativeEmployeePensionablePay] decimal NOT NULL,
    [CumulativeEmployerAdditionalVoluntaryPension] decimal NOT NULL,
    [CumulativeEmployerNIClass1aContribution] decimal NOT NULL,
    [CumulativeEmployerPension] decimal NOT NULL,
    [CumulativeEmployerPensionablePay] decimal NOT NULL,
    [CumulativeNetPay] decimal NOT NULL,
    [CumulativePay] decimal NOT NULL,
    [CumulativePostgraduateLoanDeduction] decimal NOT NULL,
    [CumulativeSportingTestimonialPayments] decimal NOT NULL,
    [CumulativeStudentLoanDeduction] decimal NOT NULL,
    [CumulativeTax] decimal NOT NULL,
    [CumulativeTaxablePay] decimal NOT NULL,
    [CumulativeTerminationAwards] decimal NOT NULL,
    [DailyRate] decimal NOT NULL,
    [EarningsFromLelToPt] decimal NOT NULL,
    [EarningsFromLelToSt] decimal NOT NULL,
    [EarningsFromPtToUel] decimal NOT NULL,
    [EarningsFromStToUst] decimal NOT NULL,
    [EarningsToLel] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EmployeeNIContribution] decimal NOT NULL,
    [EmployeeNIContributionMinusRefund] decimal NOT NULL,
    [EmployeeNIRefund] decimal NOT NULL,
    [EmployeePensionablePay] decimal NOT NULL,
    [EmployerNIClass1aContribution] decimal NOT NULL,
    [EmployerNIContribution] decimal NOT NULL,
    [FreePay] decimal NOT NULL,
    [GrossPay] decimal NOT NULL,
    [GrossPayForPercentageAdditions] decimal NOT NULL,
    [HmrcMonthNumber] int,
    [HmrcWeekNumber] int,
    [HourlyRate] decimal NOT NULL,
    [IsAffectedByPreviousEmployment] bit NOT NULL,
    [IsAfterLeaving] bit NOT NULL,
    [IsDirector] bit NOT NULL,
    [IsExemptFromEmployerContribution] bit NOT NULL,
    [IsOpen] bit NOT NULL,
    [IsPeriodOneBasis] bit NOT NULL,
    [IsScheduled] bit NOT NULL,
    [IsSspFinalised] bit NOT NULL,
    [IsStarter] bit NOT NULL,
    [IsTreatedAsDirector] bit NOT NULL,
    [IsUsedInCumulativeDirectorsNicCalculation] bit NOT NULL,
    [IsWeek53] bit NOT NULL,
    [LastEmailedDate] datetime,
    [LastExportedDate] datetime,
    [LastPrintedDate] datetime,
    [LastUsedPayDate] datetime,
    [MinimumWageProfile] int NOT NULL,
    [NationalInsuranceAge] int NOT NULL,
    [NationalInsuranceCircumstance] int NOT NULL,
    [NationalInsuranceLocation] int NOT NULL,
    [NationalInsuranceTable] int NOT NULL,
    [NetPay] decimal NOT NULL,
    [NicablePay] decimal NOT NULL,
    [NumberOfDaysAnnualLeaveBooked] decimal NOT NULL,
    [NumberOfDaysAnnualLeaveRemaining] decimal NOT NULL,
    [NumberOfDaysAnnualLeaveTaken] decimal NOT NULL,
    [NumberOfHoursAnnualLeaveBooked] decimal NOT NULL,
    [NumberOfHoursAnnualLeaveRemaining] decimal NOT NULL,
    [NumberOfHoursAnnualLeaveTaken] decimal NOT NULL,
    [OverridingPaymentAmount] decimal NOT NULL,
    [PayDate] datetime,
    [PeriodId] integer NOT NULL,
    [PostgraduateLoanDeduction] decimal NOT NULL,
    [PostgraduateLoanPlan] int NOT NULL,
    [PostgraduateLoanStartDate] datetime,
    [PostgraduateLoanStopDate] datetime,
    [PrePayingPeriodNumber] int,
    [PreviousEmploymentCumulativePay] decimal NOT NULL,
    [PreviousEmploymentCumulativeTax] decimal NOT NULL,
    [PreviouslyFinalisedToDate] datetime,
    [SspFromPreviousPeriods] decimal NOT NULL,
    [StudentLoanDeduction] decimal NOT NULL,
    [StudentLoanPlan] int NOT NULL,
    [StudentLoanStartDate] datetime,
    [StudentLoanStopDate] datetime,
    [Tax] decimal NOT NULL,
    [TaxablePay] decimal NOT NULL,
    [TaxBeforeRegulatoryLimit] decimal NOT NULL,
    [TaxCode] nvarchar,
    [UseAlternateCumulativeCalculation] bit NOT NULL,
    FOREIGN KEY ([AeEnrolmentId]) REFERENCES [AeEnrolments] ([Id]),
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([AeContributionId]) REFERENCES [AeContributions] ([Id]),
    FOREIGN KEY ([PeriodId]) REFERENCES [Periods] ([Id])
);
CREATE TABLE [PayslipDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [PayslipId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [PayslipId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [PayslipNationalInsuranceTableSummaries] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EarningsFromLelToPt] decimal NOT NULL,
    [EarningsFromLelToSt] decimal NOT NULL,
    [EarningsFromPtToUel] decimal NOT NULL,
    [EarningsFromStToUst] decimal NOT NULL,
    [EarningsToLel] decimal NOT NULL,
    [EmployeeContribution] decimal NOT NULL,
    [EmployerContribution] decimal NOT NULL,
    [NationalInsuranceTable] int NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer NOT NULL,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [PayslipReports] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [PayslipReportColumns] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Category] integer NOT NULL,
    [DataTypeId] integer NOT NULL,
    [DefaultResultsOrderPriority] int,
    [DefaultWidth] real NOT NULL,
    [Expression] nvarchar,
    [FriendlyName] nvarchar,
    [IsAggregateGroup] bit NOT NULL,
    [IsDepartmental] bit NOT NULL,
    [IsIncludedByDefault] bit NOT NULL,
    [IsReverseResultsOrderByDefault] bit NOT NULL,
    [Name] nvarchar NOT NULL,
    FOREIGN KEY ([DataTypeId]) REFERENCES [DataTypes] ([Id])
);
CREATE TABLE [PayslipReportColumnAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [IsReverseResultsOrder] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipReportColumnId] integer NOT NULL,
    [PayslipReportId] integer NOT NULL,
    [ResultsOrderPriority] int,
    [Width] real NOT NULL,
    FOREIGN KEY ([PayslipReportColumnId]) REFERENCES [PayslipReportColumns] ([Id]),
    FOREIGN KEY ([PayslipReportId]) REFERENCES [PayslipReports] ([Id])
);
CREATE TABLE [PayslipReportEmployeeAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    [PayslipReportId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([PayslipReportId]) REFERENCES [PayslipReports] ([Id])
);
CREATE TABLE [PensionSchemes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AddressLine1] nvarchar,
    [AddressLine2] nvarchar,
    [AddressLine3] nvarchar,
    [AddressLine4] nvarchar,
    [ContributionBandLowerLimit] decimal NOT NULL,
    [ContributionBandUpperLimit] decimal NOT NULL,
    [DefaultEmployeeAdditionalVoluntaryContribution] decimal NOT NULL,
    [DefaultEmployeeAdditionalVoluntaryContributionType] int NOT NULL,
    [DefaultEmployeeContribution] decimal NOT NULL,
    [DefaultEmployeeContributionType] int NOT NULL,
    [DefaultEmployerAdditionalVoluntaryContribution] decimal NOT NULL,
    [DefaultEmployerAdditionalVoluntaryContributionType] int NOT NULL,
    [DefaultEmployerContribution] decimal NOT NULL,
    [DefaultEmployerContributionType] int NOT NULL,
    [Guid] nvarchar,
    [ImportedId] integer,
    [Name] nvarchar NOT NULL,
    [PaymentBankAccountName] nvarchar,
    [PaymentBankAccountNumber] nvarchar,
    [PaymentBankBranch] nvarchar,
    [PaymentBankName] nvarchar,
    [PaymentBankReference] nvarchar,
    [PaymentBankSortCode] nvarchar,
    [PaymentMethod] int NOT NULL,
    [Phone] nvarchar,
    [PostCode] nvarchar,
    [Reference] nvarchar,
    [TaxReliefMethod] int NOT NULL
);
CREATE TABLE [PensionSchemeContributionTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [PensionSchemeDeductions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [EmployeeAdditionalVoluntaryContributionTypeId] int,
    [EmployeeContributionTypeId] int,
    [EmployerContributionTypeId] int,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [PensionSchemeId] integer,
    FOREIGN KEY ([EmployeeContributionTypeId]) REFERENCES [PensionSchemeContributionTypes] ([Id]),
    FOREIGN KEY ([EmployeeAdditionalVoluntaryContributionTypeId]) REFERENCES [PensionSchemeContributionTypes] ([Id]),
    FOREIGN KEY ([EmployerContributionTypeId]) REFERENCES [PensionSchemeContributionTypes] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([PensionSchemeId]) REFERENCES [PensionSchemes] ([Id])
);
CREATE TABLE [PensionSchemeDeductionDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [PensionSchemeDeductionId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [PensionSchemeDeductionId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([PensionSchemeDeductionId]) REFERENCES [PensionSchemeDeductions] ([Id])
);
CREATE TABLE [Periods] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EndDate] datetime NOT NULL,
    [Number] int NOT NULL,
    [PeriodTypeId] integer NOT NULL,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([PeriodTypeId]) REFERENCES [PeriodTypes] ([Id])
);
CREATE TABLE [PeriodPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [ReverseCalculationTarget] int NOT NULL,
    [SubcontractorPayslipId] integer,
    [TargetAmount] decimal,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [PeriodTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Length] int NOT NULL,
    [Name] nvarchar NOT NULL,
    [PeriodTypeBasisId] integer NOT NULL
);
CREATE TABLE [PhoneNumbers] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer,
    [IsPrimary] bit NOT NULL,
    [PhoneNumberTypeId] integer,
    [SubcontractorId] integer,
    [Type] nvarchar,
    [Value] nvarchar,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([PhoneNumberTypeId]) REFERENCES [PhoneNumberTypes] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [PhoneNumberTypes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [PiecePayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [IsNationalInsuranceDeducted] bit NOT NULL,
    [IsPayeDeducted] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [PieceRateId] integer,
    [Rate] decimal NOT NULL,
    [SubcontractorPayslipId] integer,
    [Units] decimal NOT NULL,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([PieceRateId]) REFERENCES [PieceRates] ([Id]),
    FOREIGN KEY ([SubcontractorPayslipId]) REFERENCES [SubcontractorPayslips] ([Id])
);
CREATE TABLE [PieceRates] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [DefaultRate] decimal NOT NULL,
    [Description] nvarchar,
    [Guid] nvarchar,
    [ImportedId] integer,
    [IsAvailableToEmployees] bit NOT NULL,
    [IsAvailableToSubcontractors] bit NOT NULL,
    [Name] nvarchar NOT NULL,
    [OverridingPluralForm] nvarchar,
    [OverridingSingularForm] nvarchar,
    [OverridingTitleForm] nvarchar
);
CREATE TABLE [Reports] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL,
    [ShowResultsFor] int NOT NULL
);
CREATE TABLE [ReportColumnAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ColumnName] nvarchar NOT NULL,
    [IsReverseResultsOrder] bit NOT NULL,
    [Order] int NOT NULL,
    [ReportId] integer NOT NULL,
    [ResultsOrderPriority] int,
    [Width] real NOT NULL,
    FOREIGN KEY ([ReportId]) REFERENCES [Reports] ([Id])
);
CREATE TABLE [ReportEmployeeAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    [ReportId] integer NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id]),
    FOREIGN KEY ([ReportId]) REFERENCES [Reports] ([Id])
);
CREATE TABLE [ReportHmrcPaymentAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [HmrcPaymentId] integer NOT NULL,
    [ReportId] integer NOT NULL,
    FOREIGN KEY ([HmrcPaymentId]) REFERENCES [HmrcPayments] ([Id]),
    FOREIGN KEY ([ReportId]) REFERENCES [Reports] ([Id])
);
CREATE TABLE [ReportSubcontractorAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ReportId] integer NOT NULL,
    [SubcontractorId] integer NOT NULL,
    FOREIGN KEY ([ReportId]) REFERENCES [Reports] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [SavedStrings] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Key] nvarchar NOT NULL,
    [Value] nvarchar
);
CREATE TABLE [SavingsSchemes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [DefaultEmployeeContribution] decimal,
    [DefaultEmployeeContributionType] int NOT NULL,
    [DefaultEmployerContribution] decimal,
    [DefaultEmployerContributionType] int NOT NULL,
    [ImportedId] integer,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [SavingsSchemeTransactions] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeBalance] decimal NOT NULL,
    [EmployeeContribution] decimal NOT NULL,
    [EmployeeContributionAmount] decimal NOT NULL,
    [EmployeeContributionType] int NOT NULL,
    [EmployeeWithdrawl] decimal NOT NULL,
    [EmployerBalance] decimal NOT NULL,
    [EmployerContribution] decimal NOT NULL,
    [EmployerContributionAmount] decimal NOT NULL,
    [EmployerContributionType] int NOT NULL,
    [EmployerWithdrawl] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [SavingsSchemeId] integer NOT NULL,
    [StartingEmployeeBalance] decimal NOT NULL,
    [StartingEmployerBalance] decimal NOT NULL,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SavingsSchemeId]) REFERENCES [SavingsSchemes] ([Id])
);
CREATE TABLE [SavingsSchemeTransactionDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [SavingsSchemeTransactionId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [SavingsSchemeTransactionId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([SavingsSchemeTransactionId]) REFERENCES [SavingsSchemeTransactions] ([Id])
);
CREATE TABLE [SharedParentalLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ActualBirthDate] datetime,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [ExpectedBirthDate] datetime NOT NULL,
    [ExpectedWeekOfChildbirth] datetime NOT NULL,
    [IsBindingNoticeHeld] bit NOT NULL,
    [IsMother] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [MotherDeathDate] datetime,
    [MotherReturnToWorkDate] datetime,
    [OverridingAverageWeeklyEarnings] decimal,
    [PartnerMiddleName] nvarchar,
    [PartnerName] nvarchar,
    [PartnerNationalInsuranceNumber] nvarchar,
    [PartnerSurname] nvarchar,
    [StatutoryMaternityPayEndDate] datetime,
    [StatutoryMaternityPayStartDate] datetime,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [SharedParentalLeaveBlocks] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EndDate] datetime NOT NULL,
    [IsPartner] bit NOT NULL,
    [SharedParentalLeaveId] integer NOT NULL,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([SharedParentalLeaveId]) REFERENCES [SharedParentalLeaves] ([Id])
);
CREATE TABLE [SharedParentalLeavesForAdoption] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AdopterDeathDate] datetime,
    [AdopterReturnToWorkDate] datetime,
    [AverageWeeklyEarnings] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [IsAdopter] bit NOT NULL,
    [IsBindingNoticeHeld] bit NOT NULL,
    [IsUsingCalculatedAverageWeeklyEarnings] bit NOT NULL,
    [MatchingDate] datetime NOT NULL,
    [MatchingWeek] datetime NOT NULL,
    [OverridingAverageWeeklyEarnings] decimal,
    [PartnerMiddleName] nvarchar,
    [PartnerName] nvarchar,
    [PartnerNationalInsuranceNumber] nvarchar,
    [PartnerSurname] nvarchar,
    [PlacementDate] datetime,
    [StatutoryAdoptionPayEndDate] datetime,
    [StatutoryAdoptionPayStartDate] datetime,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [SharedParentalLeaveForAdoptionBlocks] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EndDate] datetime NOT NULL,
    [IsPartner] bit NOT NULL,
    [SharedParentalLeaveForAdoptionId] integer NOT NULL,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([SharedParentalLeaveForAdoptionId]) REFERENCES [SharedParentalLeavesForAdoption] ([Id])
);
CREATE TABLE [SickLeaves] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EmployeeId] integer NOT NULL,
    [IsNotEntitledToSsp] bit NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [StartingNationalInsuranceTableSummaries] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [EarningsFromLelToPt] decimal NOT NULL,
    [EarningsFromLelToSt] decimal NOT NULL,
    [EarningsFromPtToUel] decimal NOT NULL,
    [EarningsFromStToUst] decimal NOT NULL,
    [EarningsToLel] decimal NOT NULL,
    [EmployeeId] integer NOT NULL,
    [EmployeeNIContribution] decimal NOT NULL,
    [NationalInsuranceTable] int NOT NULL,
    [NicablePay] decimal NOT NULL,
    [TotalNIContribution] decimal NOT NULL,
    FOREIGN KEY ([EmployeeId]) REFERENCES [Employees] ([Id])
);
CREATE TABLE [StatutoryAdoptionPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryMaternityPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryNeonatalCarePayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [NeonatalCareLeaveBlockId] integer NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([NeonatalCareLeaveBlockId]) REFERENCES [NeonatalCareLeaveBlocks] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryNeonatalCarePayPaymentDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [StatutoryNeonatalCarePayPaymentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [StatutoryNeonatalCarePayPaymentId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([StatutoryNeonatalCarePayPaymentId]) REFERENCES [StatutoryNeonatalCarePayPayments] ([Id])
);
CREATE TABLE [StatutoryParentalBereavementPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Description] nvarchar,
    [EndDate] datetime NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [ParentalBereavementLeaveBlockId] integer NOT NULL,
    [PayslipId] integer,
    [StartDate] datetime NOT NULL,
    FOREIGN KEY ([ParentalBereavementLeaveBlockId]) REFERENCES [ParentalBereavementLeaveBlocks] ([Id]),
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryParentalBereavementPayPaymentDepartmentAssociations] (
    [DepartmentId] integer NOT NULL,
    [StatutoryParentalBereavementPayPaymentId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    PRIMARY KEY ([DepartmentId], [StatutoryParentalBereavementPayPaymentId]),
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([StatutoryParentalBereavementPayPaymentId]) REFERENCES [StatutoryParentalBereavementPayPayments] ([Id])
);
CREATE TABLE [StatutoryPaternityPayForAdoptionPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryPaternityPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutoryPaymentMethods] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar NOT NULL
);
CREATE TABLE [StatutorySharedParentalPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
CREATE TABLE [StatutorySickPayPayments] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Amount] decimal NOT NULL,
    [IsAmountOverridden] bit NOT NULL,
    [Order] int NOT NULL,
    [PayslipId] integer,
    [SickLeaveId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id]),
    FOREIGN KEY ([SickLeaveId]) REFERENCES [SickLeaves] ([Id])
);
CREATE TABLE [Subcontractors] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [AddressLine1] nvarchar,
    [AddressLine2] nvarchar,
    [AddressLine3] nvarchar,
    [AddressLine4] nvarchar,
    [CloudIsSelfServiceEnabled] bit NOT NULL,
    [CompanyName] nvarchar,
    [Crn] nvarchar,
    [DailyRate] decimal NOT NULL,
    [DocumentPassword] nvarchar,
    [FromTaxPeriodNumber] int NOT NULL,
    [Guid] nvarchar NOT NULL,
    [HasClosedPayslips] bit NOT NULL,
    [HourlyRate] decimal NOT NULL,
    [Image] blob,
    [ImportedPayslipData] nvarchar,
    [IsVatRegistered] bit NOT NULL,
    [MiddleName] nvarchar,
    [Name] nvarchar,
    [Nino] nvarchar,
    [Notes] nvarchar,
    [PartnershipName] nvarchar,
    [PartnershipUtr] nvarchar,
    [PaymentBankAccountName] nvarchar,
    [PaymentBankAccountNumber] nvarchar,
    [PaymentBankBacsHash] nvarchar,
    [PaymentBankBranch] nvarchar,
    [PaymentBankName] nvarchar,
    [PaymentBankReference] nvarchar,
    [PaymentBankSortCode] nvarchar,
    [PaymentMethod] int NOT NULL,
    [PaymentScheduleType] int NOT NULL,
    [PostCode] nvarchar,
    [Surname] nvarchar,
    [TaxPaymentStatus] int NOT NULL,
    [TaxPeriodTypeId] int NOT NULL,
    [ToTaxPeriodNumber] int NOT NULL,
    [TradingName] nvarchar,
    [Type] int NOT NULL,
    [Utr] nvarchar,
    [VatNumber] nvarchar,
    [VerificationDate] datetime,
    [VerificationNumber] nvarchar,
    [WorksNumber] nvarchar
);
CREATE TABLE [SubcontractorDepartmentAssociations] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [DepartmentId] integer NOT NULL,
    [IsPrimary] bit NOT NULL,
    [SubcontractorId] integer NOT NULL,
    [Weighting] decimal NOT NULL,
    FOREIGN KEY ([DepartmentId]) REFERENCES [Departments] ([Id]),
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [SubcontractorPayslips] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [BasicPay] decimal NOT NULL,
    [CisDeductablePay] decimal NOT NULL,
    [CisDeduction] decimal NOT NULL,
    [CostOfMaterials] decimal NOT NULL,
    [DailyRate] decimal NOT NULL,
    [GrossPay] decimal NOT NULL,
    [GrossPayForPercentageAdditions] decimal NOT NULL,
    [HourlyRate] decimal NOT NULL,
    [IsCostOfMaterialsAddedToBasicPay] bit NOT NULL,
    [IsOpen] bit NOT NULL,
    [IsVatAddedToBasicPay] bit NOT NULL,
    [IsVatRegistered] bit NOT NULL,
    [NetPay] decimal NOT NULL,
    [PayDate] datetime,
    [PaymentBankAccountName] nvarchar,
    [PaymentBankAccountNumber] nvarchar,
    [PaymentBankBacsHash] nvarchar,
    [PaymentBankBranch] nvarchar,
    [PaymentBankName] nvarchar,
    [PaymentBankReference] nvarchar,
    [PaymentBankSortCode] nvarchar,
    [PaymentMethod] int NOT NULL,
    [SubcontractorId] integer NOT NULL,
    [TaxPeriodEndDate] datetime NOT NULL,
    [TaxPeriodNumber] int NOT NULL,
    [TaxPeriodTypeId] int NOT NULL,
    [Vat] decimal NOT NULL,
    FOREIGN KEY ([SubcontractorId]) REFERENCES [Subcontractors] ([Id])
);
CREATE TABLE [UsedFpsPayrollIds] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [PayslipId] integer,
    FOREIGN KEY ([PayslipId]) REFERENCES [Payslips] ([Id])
);
