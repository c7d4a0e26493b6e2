-- The rows a new IE data file starts with (run after BrightPay.sql by Entities.CreateDataFile): what the code
-- reads by fixed id or by name.
-- The data types of DataTypeId, which report columns name.
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (1, 'System.Boolean');
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (2, 'System.Int32');
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (3, 'System.Double');
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (4, 'System.Decimal');
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (5, 'System.String');
INSERT INTO [DataTypes] ([Id], [QualifiedName]) VALUES (6, 'System.DateTime');
-- The pay frequencies the calculator works (PeriodTypeId Week, Fortnight, FourWeek and Month), each with the schedule
-- the change of frequency proposes: weeks end on Fridays from the first Friday of the year, months on their last day,
-- paid on the period end date. CreateDataFile makes their periods.
INSERT INTO [PeriodTypes] ([Id], [FirstMonthlyPeriodEndDateMonth], [FirstMonthlyPeriodEndDateRule], [FirstMonthlyPeriodEndDateYear], [FirstWeeklyPeriodEndDate], [Length], [LengthInDays], [Name], [PayDateOffsetNumber], [PayDateOffsetRule], [PeriodTypeBasis], [ShortName])
    VALUES (1, NULL, NULL, NULL, '2026-01-02 00:00:00', 1, 7, 'Weekly', 0, 1, 1, 'Wk');
INSERT INTO [PeriodTypes] ([Id], [FirstMonthlyPeriodEndDateMonth], [FirstMonthlyPeriodEndDateRule], [FirstMonthlyPeriodEndDateYear], [FirstWeeklyPeriodEndDate], [Length], [LengthInDays], [Name], [PayDateOffsetNumber], [PayDateOffsetRule], [PeriodTypeBasis], [ShortName])
    VALUES (2, NULL, NULL, NULL, '2026-01-09 00:00:00', 2, 14, 'Fortnightly', 0, 1, 1, 'Fn');
INSERT INTO [PeriodTypes] ([Id], [FirstMonthlyPeriodEndDateMonth], [FirstMonthlyPeriodEndDateRule], [FirstMonthlyPeriodEndDateYear], [FirstWeeklyPeriodEndDate], [Length], [LengthInDays], [Name], [PayDateOffsetNumber], [PayDateOffsetRule], [PeriodTypeBasis], [ShortName])
    VALUES (3, NULL, NULL, NULL, '2026-01-23 00:00:00', 4, 28, '4-weekly', 0, 1, 1, '4Wk');
INSERT INTO [PeriodTypes] ([Id], [FirstMonthlyPeriodEndDateMonth], [FirstMonthlyPeriodEndDateRule], [FirstMonthlyPeriodEndDateYear], [FirstWeeklyPeriodEndDate], [Length], [LengthInDays], [Name], [PayDateOffsetNumber], [PayDateOffsetRule], [PeriodTypeBasis], [ShortName])
    VALUES (5, 1, 20, 2026, NULL, 1, 31, 'Monthly', 0, 1, 2, 'Mth');
-- The report columns: those PayslipReport reads by name (the employee columns), and the period figures a new report
-- shows (IsIncludedByDefault). Category 1 employment, 2 period amounts (PayslipReportColumnCategory).
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (1, 5, NULL, 100, NULL, 'Name', 0, 0, 0, 0, 0, 'Name', 1);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (1, 5, NULL, 120, NULL, 'Surname', 0, 0, 0, 0, 0, 'Surname', 2);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (1, 5, NULL, 80, NULL, 'Works Number', 0, 0, 0, 0, 0, 'WorksNumber', 3);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (1, 5, NULL, 90, NULL, 'PPS Number', 0, 0, 0, 0, 0, 'PpsNumber', 4);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 90, NULL, 'Gross Pay', 0, 0, 1, 1, 0, 'GrossPay', 10);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 80, NULL, 'PAYE', 0, 0, 1, 1, 0, 'Paye', 11);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 80, NULL, 'USC', 0, 0, 1, 1, 0, 'Usc', 12);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 80, NULL, 'Employee PRSI', 0, 0, 1, 1, 0, 'EmployeePrsi', 13);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 80, NULL, 'Employer PRSI', 0, 0, 1, 1, 0, 'EmployerPrsi', 14);
INSERT INTO [PayslipReportColumns] ([Category], [DataTypeId], [DefaultResultsOrderPriority], [DefaultWidth], [Expression], [FriendlyName], [IsAggregateGroup], [IsCumulative], [IsDepartmental], [IsIncludedByDefault], [IsReverseResultsOrderByDefault], [Name], [Order])
    VALUES (2, 4, NULL, 90, NULL, 'Net Pay', 0, 0, 1, 1, 0, 'NetPay', 15);
-- The bank file templates: a template named with "SEPA" writes the SEPA credit transfer (pain.001) XML.
INSERT INTO [BacsTemplates] ([Data], [FileExtension], [FileName], [Footer], [Header], [IsVolumeIdApplicable], [Name])
    VALUES ('', 'xml', NULL, NULL, NULL, 0, 'SEPA Credit Transfer');
-- The employees' titles offered.
INSERT INTO [Titles] ([Name]) VALUES ('Mr');
INSERT INTO [Titles] ([Name]) VALUES ('Mrs');
INSERT INTO [Titles] ([Name]) VALUES ('Ms');
INSERT INTO [Titles] ([Name]) VALUES ('Miss');
INSERT INTO [Titles] ([Name]) VALUES ('Dr');
