using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.Data {
    [System.Serializable()]
    [System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReport")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class PayslipReport : System.Data.Entity.Core.Objects.DataClasses.EntityObject, IEntity, IEntityWithContext, IHasCollectionTracking
    {
        private System.Collections.Generic.List<PayslipReportColumnAssociation> _orderedColumnAssociations;

        #region Custom Code and Properties

        private Nullable<PayslipReportGroupBy> GroupBy
        {
            get
            {
                return PayslipReportGroupBy.Department;
            }
        }

        public global::System.Collections.Generic.IEnumerable<global::System.Int64> CachedEmployeeIds { get; set; }

        public Entities Context { get; set; }

        public global::System.Collections.Generic.List<global::Belvovan.IE.BrightPay.Data.Reporting.ReportRecord> Records { get; set; }

        #region Defaults

        private int _ShowResultsFor = 1;
        private bool _ShowIndividualResultsForEachPeriod = true;
        private bool _ShowAggregateResults = true;
        private bool _ShowSumResultsForEachPeriod = true;
        private bool _ShowSumResultsForAllPeriods = true;

        #endregion

        public PayslipReport()
        {
            this._ShowResultsFor = 1;
            this._ShowIndividualResultsForEachPeriod = true;
            this._ShowAggregateResults = true;
            this._ShowSumResultsForEachPeriod = true;
            this._ShowSumResultsForAllPeriods = true;
        }

        public PayslipReport(Entities context, global::System.String name, global::System.Collections.Generic.IDictionary<EmployeeOrderingMethod, bool> employeeColumns)
            : this()
        {
            this.Context = context;

            this.Name = name;

            var order = 2;

            this.AddEmployeeColumns(employeeColumns, ref order);

            foreach (var column in this.Context.PayslipReportColumns.Where(e => e.IsIncludedByDefault))
            {
                var columnAssociation = new PayslipReportColumnAssociation();
                columnAssociation.Column = column;
                columnAssociation.Width = column.DefaultWidth;
                columnAssociation.Order = order++;
                columnAssociation.ResultsOrderPriority = column.DefaultResultsOrderPriority;
                columnAssociation.IsReverseResultsOrder = column.IsReverseResultsOrderByDefault;
                columnAssociation.Report = this;
            }

            this.InitializeCollectionTracking();
        }

        /// <summary>
        /// Initialize collection tracking mechanism for each collection.
        /// </summary>
        public void InitializeCollectionTracking()
        {
            this.PeriodTypeReference.AssociationChanged += (s, a) =>
                                                        {
                                                            this.OnPropertyChanged("PeriodType");
                                                        };
        }

        public void GuessPeriodType(PeriodType suggestedPeriodType)
        {
            if(suggestedPeriodType != null)
            {
                if(this.Context.Payslips.Any(e => e.IsOpen == false && e.Period.PeriodTypeId == suggestedPeriodType.Id))
                {
                    this.PeriodType = suggestedPeriodType;

                    return;
                }
            }

            if(this.Context.Payslips.Any(e => e.IsOpen == false && e.Period.PeriodTypeId == this.Context.Employer.PeriodTypeId))
            {
                this.PeriodType = this.Context.PeriodTypes.First(e => e.Id == this.Context.Employer.PeriodTypeId);

                return;
            }

            var mostRecentPayslip = this.Context.Payslips.First(e => e.IsOpen == false);

            this.PeriodType = mostRecentPayslip.Period.Type;
        }

        private void OnFromPeriodNumberChanged()
        {
            if (this.EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            if(this.FromPeriodNumber > this.ToPeriodNumber && this.FromPeriodNumber.HasValue && this.ToPeriodNumber.HasValue)
            {
                this.ToPeriodNumber = this.FromPeriodNumber;
            }
        }

        private void OnToPeriodNumberChanged()
        {
            if (this.EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            if (this.ToPeriodNumber < this.FromPeriodNumber && this.ToPeriodNumber.HasValue && this.FromPeriodNumber.HasValue)
            {
                this.FromPeriodNumber = this.ToPeriodNumber;
            }
        }

        public void Build()
        {
            var includeConsolidatedTotalSection = this.FromPeriodNumber == this.ToPeriodNumber || this.ShowIndividualResultsForEachPeriod;
            var includeGrandTotalSection = this.ToPeriodNumber != this.FromPeriodNumber && this.ShowSumResultsForAllPeriods;
            var includeDepartmentSubSection = this.ShowResultsFor == (int)ReportShowResultsFor.Departments || this.ShowResultsFor == (int)ReportShowResultsFor.Both;
            var includeEmployeeSubSection = this.ShowResultsFor == (int)ReportShowResultsFor.Items || this.ShowResultsFor == (int)ReportShowResultsFor.Both;

            System.Collections.IList periods = null;
            List<Payslip> payslips = null;

            // Compile ID list for filtering
            var employeeIds = this.EmployeeAssociations
                .Select(e => e.EmployeeId).ToList();

            if (this.PeriodTypeId.HasValue)
            {
                periods = (this.Context.Periods
                    .Where(e => e.PeriodTypeId == this.PeriodTypeId.Value && e.Number >= this.FromPeriodNumber && e.Number <= this.ToPeriodNumber)
                    .OrderBy(e => e.Number)).ToList();

                payslips = ((List<Period>)periods).SelectMany(e => e.Payslips.Where(f => employeeIds.Contains(f.EmployeeId) && f.IsOpen == false)).ToList();
            }
            else if (this.RevenuePeriodTypeId.HasValue)
            {
                if (this.RevenuePeriodTypeId.Value == global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Week)
                {
                    var numbers = this.Context.RevenueWeeks
                        .Where(e => e.Number >= this.FromPeriodNumber && e.Number <= this.ToPeriodNumber)
                        .OrderBy(e => e.Number).ToList();

                    periods = ((List<RevenueWeek>)numbers);

                    var weekNumbers = numbers
                        .Select(e => e.Number).ToList();

                    payslips = this.Context.Payslips.Where(e => weekNumbers.Contains(e.TaxWeekNumber.Value) && employeeIds.Contains(e.EmployeeId) && e.IsOpen == false).ToList();
                }
                else if (this.RevenuePeriodTypeId.Value == global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Month)
                {
                    var numbers = this.Context.RevenueMonths
                        .Where(e => e.Number >= this.FromPeriodNumber && e.Number <= this.ToPeriodNumber)
                        .OrderBy(e => e.Number).ToList();

                    periods = ((List<RevenueMonth>)numbers);

                    var weekNumbers = numbers
                        .Select(e => e.Number).ToList();

                    payslips = this.Context.Payslips.Where(e => weekNumbers.Contains(e.TaxMonthNumber.Value) && employeeIds.Contains(e.EmployeeId) && e.IsOpen == false).ToList();
                }
                else if (this.RevenuePeriodTypeId.Value == global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Year)
                {
                    periods = this.Context.RevenueYears;

                    payslips = this.Context.Payslips.Where(e => employeeIds.Contains(e.EmployeeId) && e.IsOpen == false).ToList();
                }
            }

            if (periods == null || periods.Count == 0 || payslips.Count == 0)
            {
                this.Records = new List<ReportRecord>();
                return;
            }

            _orderedColumnAssociations = this.ColumnAssociations.OrderBy(e => e.Order).ToList();

            // Compile results ordering instructions
            var orderInstructions = new Dictionary<Int32, OrderInstruction>();
            var columnIndex = 0;

            foreach (var column in _orderedColumnAssociations)
            {
                if (column.ResultsOrderPriority.HasValue)
                {
                    orderInstructions.Add(columnIndex, new OrderInstruction(column.IsReverseResultsOrder, column.Column.IsNumberString));
                }

                columnIndex++;
            }
            
            if(this.IsIgnoreZeroPayslips)
            {
                foreach (var payslip in payslips.Where(e => e.IsZeroPayslip).ToList())
                {
                    payslips.Remove(payslip);
                }
            }

            this.Records = new List<ReportRecord>();

            if (includeConsolidatedTotalSection)
            {
                foreach (var period in periods)
                {
                    var ps = period is Period ? payslips.Where(e => e.Period == period).ToList()
                        : period is RevenueWeek ? payslips.Where(e => e.TaxWeekNumber == ((RevenueWeek)period).Number).ToList()
                        : period is RevenueMonth ? payslips.Where(e => e.TaxMonthNumber == ((RevenueMonth)period).Number).ToList()
                        : payslips;

                    if (period is Period && this.IsRollUpPrePay)
                    {
                        var organizedPayslips = (List<Payslip>)ps;

                        foreach (var payslip in organizedPayslips.Where(e => e.PrePayingPeriodNumber.HasValue).ToList())
                        {
                            organizedPayslips.Remove(payslip);
                        }
                        
                        organizedPayslips.AddRange(organizedPayslips.SelectMany(e => e.GetPrePaidPayslips()).ToList());
                    }

                    if (ps.Any())
                    {
                        int linesSubtotalSubSection = 0;
                        List<ReportDataRecord> cumulativeRecords = new List<ReportDataRecord>();

                        if (this.ShowAggregateResults)
                        {
                            if (this.ShowSumResultsForEachPeriod)
                            {
                                cumulativeRecords.Add(
                                    new ReportDataRecord(ReportDataRecordType.Aggregate)
                                    {
                                        AggregateGroupColumnValue = "TOTAL",
                                        Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Sum
                                    });
                            }

                            if (this.ShowAverageResultsForEachPeriod)
                            {
                                cumulativeRecords.Add(
                                    new ReportDataRecord(ReportDataRecordType.Aggregate)
                                    {
                                        AggregateGroupColumnValue = "AVERAGE",
                                        Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Average
                                    });
                            }

                            if (this.ShowMinimumResultsForEachPeriod)
                            {
                                cumulativeRecords.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                                {
                                    AggregateGroupColumnValue = "MINIMUM",
                                    Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Minimum
                                });
                            }

                            if (this.ShowMaximumResultsForEachPeriod)
                            {
                                cumulativeRecords.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                                {
                                    AggregateGroupColumnValue = "MAXIMUM",
                                    Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Maximum
                                });
                            }
                        }

                        this.Records.Add(new ReportSectionTitleRecord(
                            period is Period ? ((Period)period).Type.Name + " " + ((Period)period).Number
                                : period is RevenuePeriod ? ((RevenuePeriod)period).Name + " " + ((RevenuePeriod)period).Number
                                : null,
                            period is Period ? string.Format("Ending {0}", ((Period)period).EndDate.ToString("d MMMM, yyyy"))
                                : period is RevenuePeriod ? string.Format("Ending {0}", ((RevenuePeriod)period).EndDate.ToString("d MMMM, yyyy"))
                                : null));

                        if (includeDepartmentSubSection)
                        {
                            var departmentalTotals = new Dictionary<ReportDataRecord, List<ReportDataRecord>>();

                            if (this.GroupBy == PayslipReportGroupBy.Department)
                            {
                                foreach (var department in ps.SelectMany(e => e.DepartmentAssociations.Select(f => f.Department)).Distinct())
                                {
                                    var departmentRecord = new ReportDataRecord(ReportDataRecordType.Group)
                                    {
                                        AggregateGroupColumnValue = department.Name
                                    };

                                    var departmentalRecords = this.GetRecords(
                                        ps.SelectMany(e => e.DepartmentAssociations.Where(f => f.Department == department)),
                                        new ReportDataRecord[] { departmentRecord }.Concat(cumulativeRecords),
                                        orderInstructions).ToList();

                                    linesSubtotalSubSection += departmentalRecords.Count;

                                    departmentalTotals[departmentRecord] = departmentalRecords;
                                }

                                if (ps.Any(e => e.DepartmentAssociations.Any() == false))
                                {
                                    var noDepartmentRecord = new ReportDataRecord(ReportDataRecordType.Group)
                                    {
                                        AggregateGroupColumnValue = "(No department)"
                                    };

                                    var noDepartmentalRecords = this.GetRecords(
                                        ps.Where(e => e.DepartmentAssociations.Any() == false),
                                        new ReportDataRecord[] { noDepartmentRecord }.Concat(cumulativeRecords),
                                        orderInstructions).ToList();

                                    linesSubtotalSubSection += noDepartmentalRecords.Count;

                                    departmentalTotals[noDepartmentRecord] = noDepartmentalRecords;
                                }
                            }
                            
                            foreach (var departmentRecord in OrderRecords(departmentalTotals.Keys, orderInstructions))
                            {
                                this.Records.Add(departmentRecord);

                                if (includeEmployeeSubSection)
                                {
                                    this.Records.AddRange(departmentalTotals[departmentRecord]);
                                }
                            }
                        }
                        else
                        {
                            var recs = this.GetRecords(
                                ps,
                                cumulativeRecords,
                                orderInstructions).ToList();

                            linesSubtotalSubSection += recs.Count;

                            this.Records.AddRange(recs);
                        }

                        if (this.ShowAggregateResults)
                        {
                            // Average
                            var averageRecord = cumulativeRecords
                                .Where(e => e.Aggregate == Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Average)
                                .FirstOrDefault();

                            if (averageRecord != null)
                            {
                                averageRecord.Average(linesSubtotalSubSection);
                            }

                            this.Records.AddRange(cumulativeRecords);
                        }
                    }
                }
            }

            if (includeGrandTotalSection)
            {
                var linesGrandtotalSubSection = 0;
                var cumulative = new List<ReportDataRecord>();

                if (includeGrandTotalSection && this.ShowAggregateResults)
                {
                    if (this.ShowSumResultsForAllPeriods)
                    {
                        cumulative.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                        {
                            AggregateGroupColumnValue = "TOTAL",
                            Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Sum
                        });
                    }

                    if (this.ShowAverageResultsForAllPeriods)
                    {
                        cumulative.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                        {
                            AggregateGroupColumnValue = "AVERAGE",
                            Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Average
                        });
                    }

                    if (this.ShowMinimumResultsForAllPeriods)
                    {
                        cumulative.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                        {
                            AggregateGroupColumnValue = "MINIMUM",
                            Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Minimum
                        });
                    }

                    if (this.ShowMaximumResultsForAllPeriods)
                    {
                        cumulative.Add(new ReportDataRecord(ReportDataRecordType.Aggregate)
                        {
                            AggregateGroupColumnValue = "MAXIMUM",
                            Aggregate = Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Maximum
                        });
                    }
                }

                if (includeGrandTotalSection)
                {
                    if (this.PeriodTypeId.HasValue)
                    {
                        this.Records.Add(new ReportSectionTitleRecord(
                            string.Format("{0}s {1} to {2}", ((List<Period>)periods).First().Type.Name,
                                ((List<Period>)periods).Min(e => e.Number),
                                ((List<Period>)periods).Max(e => e.Number)),
                            "Summary"));
                    }
                    else if (this.RevenuePeriodTypeId.HasValue)
                    {
                        this.Records.Add(new ReportSectionTitleRecord(
                            string.Format("{0}s {1} to {2}", periods.Cast<RevenuePeriod>().First().Name,
                                periods.Cast<RevenuePeriod>().Min(e => e.Number),
                                periods.Cast<RevenuePeriod>().Max(e => e.Number)),
                            "Summary"));
                    }
                }

                if (includeDepartmentSubSection)
                {
                    var departmentalTotals = new Dictionary<ReportDataRecord, List<ReportDataRecord>>();

                    if (this.GroupBy == PayslipReportGroupBy.Department)
                    {
                        foreach (var department in payslips.SelectMany(e => e.DepartmentAssociations.Select(f => f.Department)).Distinct())
                        {
                            var departmentRecord = new ReportDataRecord(ReportDataRecordType.Group)
                            {
                                AggregateGroupColumnValue = department.Name
                            };

                            var departmentalRecords = this.GetRecords(
                                payslips.SelectMany(e => e.DepartmentAssociations.Where(f => f.Department == department)),
                                new ReportDataRecord[] { departmentRecord }.Concat(cumulative),
                                orderInstructions).ToList();

                            linesGrandtotalSubSection += departmentalRecords.Count;

                            departmentalTotals[departmentRecord] = departmentalRecords;
                        }

                        if (payslips.Any(e => e.DepartmentAssociations.Any() == false))
                        {
                            var noDepartmentRecord = new ReportDataRecord(ReportDataRecordType.Group)
                            {
                                AggregateGroupColumnValue = "(No department)"
                            };

                            var noDepartmentalRecords = this.GetRecords(
                                payslips.Where(e => e.DepartmentAssociations.Any() == false),
                                new ReportDataRecord[] { noDepartmentRecord }.Concat(cumulative),
                                orderInstructions).ToList();

                            linesGrandtotalSubSection += noDepartmentalRecords.Count;

                            departmentalTotals[noDepartmentRecord] = noDepartmentalRecords;
                        }
                    }

                    foreach (var departmentRecord in OrderRecords(departmentalTotals.Keys, orderInstructions))
                    {
                        this.Records.Add(departmentRecord);

                        if (includeEmployeeSubSection)
                        {
                            this.Records.AddRange(departmentalTotals[departmentRecord]);
                        }
                    }
                }
                else
                {
                    var recs = this.GetRecords(
                        payslips,
                        cumulative,
                        orderInstructions).ToList();

                    linesGrandtotalSubSection += recs.Count;

                    this.Records.AddRange(recs);
                }

                if (this.ShowAggregateResults)
                {
                    // Average
                    var averageRecord = cumulative
                        .Where(e => e.Aggregate == Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Average)
                        .FirstOrDefault();

                    if (averageRecord != null)
                    {
                        averageRecord.Average(linesGrandtotalSubSection);
                    }

                    this.Records.AddRange(cumulative);
                }
            }
        }

        private IEnumerable<ReportDataRecord> GetRecords(IEnumerable<IReportRecordSource> sources, IEnumerable<ReportDataRecord> incrementRecords, Dictionary<Int32, OrderInstruction> orderInstructions)
        {
            var employeeRecords = new Dictionary<Employee, ReportDataRecord>();

            foreach (var source in sources)
            {
                var record = employeeRecords.ContainsKey(source.Employee) ?
                    employeeRecords[source.Employee] :
                    (employeeRecords[source.Employee] = new ReportDataRecord());

                for (var c = 0; c < _orderedColumnAssociations.Count; c++)
                {
                    var queryResult = source.Query(_orderedColumnAssociations[c].Column.Name);

                    if (queryResult != null)
                    {
                        if (_orderedColumnAssociations[c].Column.IsCumulative)
                        {
                            // Hack to treat all cumulative source values as maxs
                            if (record != null)
                            {
                                record.Increment(c, queryResult, false, Belvovan.IE.BrightPay.Data.Reporting.Aggregate.Maximum);
                            }
                        }
                        else
                        {
                            if (record != null)
                            {
                                record.Increment(c, queryResult, false, null);
                            }
                        }

                        if (incrementRecords != null)
                        {
                            foreach (var incrementRecord in incrementRecords.Where(e => e != null))
                            {
                                // Hack to treat aggregate group markers as departmental records
                                if (_orderedColumnAssociations[c].Column.IsAggregateGroup)
                                {
                                    if (!incrementRecord.IsAggregateGroupNameUsed)
                                    {
                                        incrementRecord.UseAggregateGroupName(c, _orderedColumnAssociations.Skip(c).TakeWhile(e => e.Column.IsAggregateGroup).Count());
                                    }
                                }
                                else if (_orderedColumnAssociations[c].Column.IsDepartmental)
                                {
                                    incrementRecord.Increment(c, queryResult, false, null);
                                }
                            }
                        }
                    }
                }
            }

            return OrderRecords(employeeRecords.Values, orderInstructions);
        }

        private static IEnumerable<ReportDataRecord> OrderRecords(IEnumerable<ReportDataRecord> records, Dictionary<Int32, OrderInstruction> orderInstructions)
        {
            var reorderedRecords = records.AsQueryable();
            var first = true;

            foreach (var kvp in orderInstructions)
            {
                var index = kvp.Key;
                var isNumberString = kvp.Value.IsNumberString;

                if (first)
                {
                    reorderedRecords = kvp.Value.IsReverse ?
                        reorderedRecords.OrderByDescending(e => e.GetValue(index, isNumberString)) :
                        reorderedRecords.OrderBy(e => e.GetValue(index, isNumberString));

                    first = false;
                }
                else
                {
                    reorderedRecords = kvp.Value.IsReverse ?
                        ((IOrderedQueryable<ReportDataRecord>)reorderedRecords).ThenByDescending(e => e.GetValue(index, isNumberString)) :
                        ((IOrderedQueryable<ReportDataRecord>)reorderedRecords).ThenBy(e => e.GetValue(index, isNumberString));
                }
            }

            return reorderedRecords;
        }

        public PayslipReport Open(IDictionary<EmployeeOrderingMethod, bool> employeeColumns)
        {
            return this.Clone(employeeColumns, cloneDates: true, cloneEmployees: true);
        }

        public PayslipReport Save(bool saveDates, bool saveEmployees)
        {
            return this.Clone(null, cloneDates: saveDates, cloneEmployees: saveEmployees);
        }

        private PayslipReport Clone(IDictionary<EmployeeOrderingMethod, bool> employeeColumns, bool cloneDates, bool cloneEmployees)
        {
            var newPayslipReport = new PayslipReport()
            {
                Context = this.Context,
                IsSaved = employeeColumns == null,
                IsFavourite = this.IsFavourite,
                Name = this.Name,
                PeriodTypeId = this.PeriodTypeId,
                PeriodType = this.PeriodType,
                RevenuePeriodTypeId = this.RevenuePeriodTypeId,
                FromPeriodNumber = cloneDates ? this.FromPeriodNumber : null,
                ToPeriodNumber = cloneDates ? this.ToPeriodNumber : null,
                ShowResultsFor = this.ShowResultsFor,
                ShowDepartments = this.ShowDepartments,

                ShowAggregateResults = this.ShowAggregateResults,
                ShowIndividualResultsForEachPeriod = this.ShowIndividualResultsForEachPeriod,
                ShowSumResultsForEachPeriod = this.ShowSumResultsForEachPeriod,
                ShowAverageResultsForEachPeriod = this.ShowAverageResultsForEachPeriod,
                ShowMinimumResultsForEachPeriod = this.ShowMinimumResultsForEachPeriod,
                ShowMaximumResultsForEachPeriod = this.ShowMaximumResultsForEachPeriod,
                ShowSumResultsForAllPeriods = this.ShowSumResultsForAllPeriods,
                ShowAverageResultsForAllPeriods = this.ShowAverageResultsForAllPeriods,
                ShowMinimumResultsForAllPeriods = this.ShowMinimumResultsForAllPeriods,
                ShowMaximumResultsForAllPeriods = this.ShowMaximumResultsForAllPeriods,

                IsIgnoreZeroPayslips = this.IsIgnoreZeroPayslips,
                IsRollUpPrePay = this.IsRollUpPrePay
            };

            newPayslipReport.InitializeCollectionTracking();

            var order = 2;

            newPayslipReport.AddEmployeeColumns(employeeColumns, ref order);

            foreach (var columnAssociation in this.ColumnAssociations.Where(e => newPayslipReport.ColumnAssociations.Select(f => f.PayslipReportColumnId).Contains(e.PayslipReportColumnId) == false).ToList())
            {
                var newCA = new PayslipReportColumnAssociation
                {
                    Report = newPayslipReport,
                    Column = columnAssociation.Column,
                    Width = columnAssociation.Width,
                    Order = columnAssociation.Order + order,
                    ResultsOrderPriority = columnAssociation.ResultsOrderPriority,
                    IsReverseResultsOrder = columnAssociation.IsReverseResultsOrder
                };
            }

            if (cloneEmployees)
            {
                foreach (var employeeAssociation in this.EmployeeAssociations.ToList())
                {
                    var newPEA = new PayslipReportEmployeeAssociation
                    {
                        Report = newPayslipReport,
                        Employee = employeeAssociation.Employee
                    };
                }
            }

            return newPayslipReport;
        }

        public System.Windows.Documents.FixedDocument AsFixedDocument(string title, System.Windows.Size pageSize, System.Windows.Thickness pageMargins)
        {
            if (!string.IsNullOrEmpty(title))
            {
                title = title
                    .Replace("[report-name]", this.Name)
                    .Replace("[employer-name]", this.Context.Employer.Name)
                    .Replace("[employer-registration-number]", this.Context.Employer.EmployerRegistrationNumber)
                    .Replace("[date]", System.DateTime.Now.ToString("dd/MM/yyyy"))
                    .Replace("[time]", System.DateTime.Now.ToString("HH:mm"));
            }

            var availableDocumentSize = new System.Windows.Size(pageSize.Width - pageMargins.Left - pageMargins.Right, pageSize.Height - pageMargins.Top - pageMargins.Bottom);
            
            var fontSizeTitle = 32.0;
            var fontSizeSubtitle = 24.0;
            var fontSizeData = 12.0;
            var textMargin = new System.Windows.Thickness(
                Belvovan.Utilities.MeasurementUnitUtilities.ConvertFromPixels(6, 96, Belvovan.Utilities.MeasurementUnit.Points),
                Belvovan.Utilities.MeasurementUnitUtilities.ConvertFromPixels(12, 96, Belvovan.Utilities.MeasurementUnit.Points),
                Belvovan.Utilities.MeasurementUnitUtilities.ConvertFromPixels(6, 96, Belvovan.Utilities.MeasurementUnit.Points),
                Belvovan.Utilities.MeasurementUnitUtilities.ConvertFromPixels(12, 96, Belvovan.Utilities.MeasurementUnit.Points));
            var approximateRecordHeight = Belvovan.Utilities.MeasurementUnitUtilities.ConvertFromPixels(100, 96, Belvovan.Utilities.MeasurementUnit.Points);
            var borderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            var borderBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#c0c1c2"));
            var borderBackground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#eeeeee"));
            
            double currentX = pageMargins.Left;
            double currentY = pageMargins.Top;
            var newPage = false;
            var newPageTop = true;
            var availableDocumentWidthRatio = 1.0;

            var builder = new Belvovan.Windows.Documents.FixedDocumentBuilder(pageSize, 1);

            var columns = this.ColumnAssociations.OrderBy(e => e.Order).ToList();

            if (columns.Sum(e => e.Width) > availableDocumentSize.Width)
            {
                availableDocumentWidthRatio = availableDocumentSize.Width / columns.Sum(e => e.Width);
                fontSizeData *= availableDocumentWidthRatio;
                fontSizeSubtitle *= availableDocumentWidthRatio;
                textMargin.Left *= availableDocumentWidthRatio;
                textMargin.Top *= availableDocumentWidthRatio;
                textMargin.Right *= availableDocumentWidthRatio;
                textMargin.Bottom *= availableDocumentWidthRatio;
                approximateRecordHeight *= availableDocumentWidthRatio;
            }

            if (!string.IsNullOrWhiteSpace(title))
            {
                builder.PushFontFamily(new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/"), "./#Swis721 Lt BT"));
                builder.PushFontSize(fontSizeTitle);
                builder.AddText(title, new System.Windows.Point(currentX, currentY),
                    new System.Windows.Size(availableDocumentSize.Width, double.NaN));
                builder.PopFontSize();
                builder.PopFontFamily();

                currentY += builder.PreviousChildHeight;
            }

            builder.PushFontSize(fontSizeData);
            builder.PushTextPadding(textMargin);

            for (var recordIndex = 0; recordIndex < this.Records.Count; recordIndex++)
            {
                var record = this.Records[recordIndex];

                if (record is ReportSectionTitleRecord)
                {
                    currentY += approximateRecordHeight;

                    builder.PopTextPadding();
                    builder.PushFontFamily(new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/"), "./#Swis721 BT"));
                    builder.PushFontSize(fontSizeSubtitle);
                    builder.AddText(new System.Windows.Documents.Inline[] {
                        new System.Windows.Documents.Run(((ReportSectionTitleRecord)record).Title + "\u00A0"),
                        new System.Windows.Documents.Run(((ReportSectionTitleRecord)record).Subtitle) {
                            FontFamily = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/"), "./#Swis721 Th BT")
                        }
                    }, new System.Windows.Point(currentX, currentY), new System.Windows.Size(availableDocumentSize.Width, double.NaN));
                    builder.PopFontSize();
                    builder.PopFontFamily();
                    builder.PushTextPadding(textMargin);

                    currentY += builder.PreviousChildHeight + approximateRecordHeight * 0.5;

                    newPageTop = true;
                }
                else if (record is ReportDataRecord)
                {
                    var record2 = (ReportDataRecord)record;

                    builder.PushBorderThickness(borderThickness);
                    builder.PushBorderBrush(borderBrush);

                    // Draw column headings
                    if (newPageTop)
                    {
                        builder.PushFontStyle(System.Windows.FontStyles.Italic);
                        var rowHeight = 0.0;

                        for (var c = 0; c < columns.Count; c++)
                        {
                            var alignRight = columns[c].Column.DataType.IsAggregable();

                            if (alignRight)
                            {
                                builder.PushTextAlignment(System.Windows.TextAlignment.Right);
                            }

                            builder.AddText(columns[c].Column.FriendlyName, new System.Windows.Point(currentX, currentY), new System.Windows.Size(columns[c].Width * availableDocumentWidthRatio, double.NaN));

                            if (alignRight)
                            {
                                builder.PopTextAlignment();
                            }

                            currentX += columns[c].Width * availableDocumentWidthRatio;
                            rowHeight = Math.Max(rowHeight, builder.PreviousChildHeight);
                        }

                        builder.PopFontStyle();

                        // Add line break
                        currentX = pageMargins.Left;
                        currentY += rowHeight;
                        newPageTop = false;
                    }

                    if (record2.Type == ReportDataRecordType.Group)
                    {
                        builder.PushBorderBackground(borderBackground);
                    }

                    if (record2.Type == ReportDataRecordType.Aggregate)
                    {
                        builder.PushFontWeight(System.Windows.FontWeights.Bold);
                    }

                    var maxRowHeight = 0.0;

                    for (var c = 0; c < columns.Count; c++)
                    {
                        var fillerValue = record2[c];
                        string displayString;

                        if (fillerValue == null)
                        {
                            displayString = "\u00A0";
                        }
                        else if (fillerValue is decimal)
                        {
                            displayString = ((decimal)fillerValue).ToString("N02");
                        }
                        else if (fillerValue is DateTime)
                        {
                            displayString = ((DateTime)fillerValue).ToString("dd/MM/yyyy");
                        }
                        else
                        {
                            displayString = fillerValue.ToString();
                        }

                        var alignRight = columns[c].Column.DataType.IsAggregable();

                        if (alignRight)
                        {
                            builder.PushTextAlignment(System.Windows.TextAlignment.Right);
                        }

                        builder.AddBorder(new System.Windows.Point(currentX, currentY),
                            new System.Windows.Size(columns[c].Width * availableDocumentWidthRatio, 1));

                        builder.AddText(displayString, new System.Windows.Point(currentX, currentY), new System.Windows.Size(columns[c].Width * availableDocumentWidthRatio, double.NaN));

                        if (alignRight)
                        {
                            builder.PopTextAlignment();
                        }

                        currentX += columns[c].Width * availableDocumentWidthRatio;
                        maxRowHeight = Math.Max(maxRowHeight, builder.PreviousChildHeight);
                    }

                    if (record2.Type == ReportDataRecordType.Group)
                    {
                        builder.PopBorderBackground();
                    }

                    if (record2.Type == ReportDataRecordType.Aggregate)
                    {
                        builder.PopFontWeight();
                    }

                    builder.PopBorderBrush();
                    builder.PopBorderThickness();

                    // Add paragraph break
                    currentX = pageMargins.Left;
                    currentY += maxRowHeight;
                }
                else
                {
                    // Unrecognised
                    currentY += approximateRecordHeight;
                }

                if (newPage == false && currentY > pageMargins.Top + availableDocumentSize.Height)
                {

                    // Paging
                    builder.AddPage(pageSize);
                    currentY = pageMargins.Top;
                    newPage = true;
                    newPageTop = true;
                }
                else if (newPage)
                {
                    newPage = false;
                }
            }

            builder.PopFontSize();

            return builder.FixedDocument;
        }

        public string AsDelimitedText(string title, string delimiter, bool quoteValues)
        {
            // Columns
            var columns = this.ColumnAssociations.OrderBy(e => e.Order).ToList();

            // Output
            var outputBuilder = new System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(title))
            {
                title = title
                    .Replace("[report-name]", this.Name)
                    .Replace("[employer-name]", this.Context.Employer.Name)
                    .Replace("[employer-registration-number]", this.Context.Employer.EmployerRegistrationNumber)
                    .Replace("[date]", DateTime.Now.ToString("dd/MM/yyyy"))
                    .Replace("[time]", DateTime.Now.ToString("HH:mm"));
            }

            if (!string.IsNullOrWhiteSpace(title))
            {
                outputBuilder.AppendLine(Belvovan.Utilities.CsvUtilities.Escape(title, true));
            }

            var firstCell = true;

            foreach (var column in columns)
            {
                if (firstCell)
                {
                    firstCell = false;
                }
                else
                {
                    outputBuilder.Append(delimiter);
                }

                outputBuilder.Append(Belvovan.Utilities.CsvUtilities.Escape(column.Column.FriendlyName, quoteValues));
            }

            outputBuilder.AppendLine();
            outputBuilder.AppendLine();

            foreach (var record in this.Records)
            {
                if (record is ReportSectionTitleRecord)
                {
                    outputBuilder.Append(Belvovan.Utilities.CsvUtilities.Escape(string.Format("{0}{1}", ((ReportSectionTitleRecord)record).Title, !string.IsNullOrEmpty(((ReportSectionTitleRecord)record).Subtitle) ? " - " + ((ReportSectionTitleRecord)record).Subtitle : null), true));
                }
                else if (record is ReportDataRecord)
                {
                    var record2 = (ReportDataRecord)record;

                    firstCell = true;

                    for (var c = 0; c < columns.Count; c++)
                    {
                        var fillerValue = record2[c];
                        string displayString;

                        if (fillerValue == null)
                        {
                            displayString = "";
                        }
                        else if (fillerValue is decimal)
                        {
                            displayString = ((decimal)fillerValue).ToString("N02");
                        }
                        else if (fillerValue is DateTime)
                        {
                            displayString = ((DateTime)fillerValue).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            displayString = fillerValue.ToString();
                        }

                        if (firstCell)
                        {
                            firstCell = false;
                        }
                        else
                        {
                            outputBuilder.Append(delimiter);
                        }

                        outputBuilder.Append(Belvovan.Utilities.CsvUtilities.Escape(displayString, quoteValues));
                    }
                }

                outputBuilder.AppendLine();
            }

            return outputBuilder.ToString();
        }

        public void ClearColumnAssociations()
        {
            foreach (var association in this.ColumnAssociations.ToList())
            {
                this.Context.DeleteObject(association);
            }
        }

        public void ClearEmployeeAssociations()
        {
            foreach (var association in this.EmployeeAssociations.ToList())
            {
                this.Context.DeleteObject(association);
            }
        }

        public void Delete()
        {
            this.ClearColumnAssociations();
            this.ClearEmployeeAssociations();
            this.CachedEmployeeIds = null;

            this.Context.DeleteObject(this);
        }

        internal void AddColumn(PayslipReportColumn column)
        {
            this.ColumnAssociations.Add(new PayslipReportColumnAssociation()
            {
                Column = column,
                Width = column.DefaultWidth,
                ResultsOrderPriority = column.DefaultResultsOrderPriority,
                IsReverseResultsOrder = column.IsReverseResultsOrderByDefault
            });
        }

        internal void AddEmployeeColumns(IDictionary<EmployeeOrderingMethod, bool> employeeColumns, ref int order)
        {
            if (employeeColumns == null)
            {
                return;
            }

            // N.B. Do not reorder.
            if (employeeColumns.ContainsKey(EmployeeOrderingMethod.Name))
            {
                var column = this.Context.PayslipReportColumns.First(e => e.Name == "Name");
                var firstColumn = employeeColumns[EmployeeOrderingMethod.Name];

                var columnAssociation = new PayslipReportColumnAssociation();
                columnAssociation.Column = column;
                columnAssociation.Width = column.DefaultWidth;
                columnAssociation.Order = firstColumn ? 1 : order++;
                columnAssociation.ResultsOrderPriority = 1;
                columnAssociation.IsReverseResultsOrder = column.IsReverseResultsOrderByDefault;
                columnAssociation.Report = this;
            }

            if (employeeColumns.ContainsKey(EmployeeOrderingMethod.Surname))
            {
                var column = this.Context.PayslipReportColumns.First(e => e.Name == "Surname");
                var firstColumn = employeeColumns[EmployeeOrderingMethod.Surname];

                var columnAssociation = new PayslipReportColumnAssociation();
                columnAssociation.Column = column;
                columnAssociation.Width = column.DefaultWidth;
                columnAssociation.Order = firstColumn ? 1 : order++;
                columnAssociation.ResultsOrderPriority = 1;
                columnAssociation.IsReverseResultsOrder = column.IsReverseResultsOrderByDefault;
                columnAssociation.Report = this;
            }

            if (employeeColumns.ContainsKey(EmployeeOrderingMethod.WorksNumber))
            {
                var column = this.Context.PayslipReportColumns.First(e => e.Name == "WorksNumber");
                var firstColumn = employeeColumns[EmployeeOrderingMethod.WorksNumber];

                var columnAssociation = new PayslipReportColumnAssociation();
                columnAssociation.Column = column;
                columnAssociation.Width = column.DefaultWidth;
                columnAssociation.Order = firstColumn ? 1 : order++;
                columnAssociation.ResultsOrderPriority = firstColumn ? 1 : (int?)null;
                columnAssociation.IsReverseResultsOrder = column.IsReverseResultsOrderByDefault;
                columnAssociation.Report = this;
            }

            if (employeeColumns.ContainsKey(EmployeeOrderingMethod.PpsNumber))
            {
                var column = this.Context.PayslipReportColumns.First(e => e.Name == "PpsNumber");
                var firstColumn = employeeColumns[EmployeeOrderingMethod.PpsNumber];

                var columnAssociation = new PayslipReportColumnAssociation();
                columnAssociation.Column = column;
                columnAssociation.Width = column.DefaultWidth;
                columnAssociation.Order = firstColumn ? 1 : order++;
                columnAssociation.ResultsOrderPriority = firstColumn ? 1 : (int?)null;
                columnAssociation.IsReverseResultsOrder = column.IsReverseResultsOrderByDefault;
                columnAssociation.Report = this;
            }
        }

        public static List<Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition> GetPayslipItemReportColumnDefinitions(Belvovan.IE.BrightPay.Data.Entities context)
        {
            var list = new List<Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition>();

            foreach (var hourlyRate in context.HourlyRates.OrderBy(e => e.Description).ToList())
            {
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(hourlyRate.Description + " - Hours", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.HourlyRate, hourlyRate.Id, "Hours"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(hourlyRate.Description + " - Earnings", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.HourlyRate, hourlyRate.Id, "Amount"));
            }

            foreach (var dailyRate in context.DailyRates.OrderBy(e => e.Description).ToList())
            {
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(dailyRate.Description + " - Days", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.DailyRate, dailyRate.Id, "Days"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(dailyRate.Description + " - Earnings", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.DailyRate, dailyRate.Id, "Amount"));
            }

            list.AddRange(context.AdditionTypes.OrderBy(e => e.Name).ToList().Select(e => new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(e.Name + " - Amount", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.AdditionType, e.Id, "Amount")));

            list.AddRange(context.DeductionTypes.OrderBy(e => e.Name).ToList().Select(e => new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(e.Name + " - Amount", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.DeductionType, e.Id, "Amount")));

            foreach (var pensionScheme in context.PensionSchemes.OrderBy(e => e.Name).ToList())
            {
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(pensionScheme.Name + " - Employee Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.PensionScheme, pensionScheme.Id, "EmployeeContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(pensionScheme.Name + " - Employee Additional Voluntary Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.PensionScheme, pensionScheme.Id, "EmployeeAdditionalVoluntaryContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(pensionScheme.Name + " - Employee Total Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.PensionScheme, pensionScheme.Id, "TotalEmployeeContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(pensionScheme.Name + " - Employer Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.PensionScheme, pensionScheme.Id, "EmployerContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(pensionScheme.Name + " - Total Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.PensionScheme, pensionScheme.Id, "TotalContributionAmount"));
            }

            foreach (var savingsScheme in context.SavingsSchemes.OrderBy(e => e.Name).ToList())
            {
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Employee Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployeeContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Withdrawal from Employee Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployeeWithdrawl"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Employee Contribution Balance", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployeeBalance"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Employer Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployerContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Withdrawal from Employer Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployerWithdrawl"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Employer Contribution Balance", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "EmployerBalance"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Total Contribution", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "TotalContributionAmount"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Total Withdrawal", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "TotalWithdrawl"));
                list.Add(new Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinition(savingsScheme.Name + " - Total Balance", Belvovan.IE.BrightPay.Data.Reporting.PayslipItemReportColumnDefinitionType.SavingsScheme, savingsScheme.Id, "TotalBalance"));
            }

            return list;
        }

        #endregion

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// There are no comments for PeriodTypeId in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    this.ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PeriodTypeId");
                }
            }
        }
        private Nullable<global::System.Int64> _PeriodTypeId;
    
        /// <summary>
        /// There are no comments for RevenuePeriodTypeId in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> RevenuePeriodTypeId
        {
            get
            {
                return _RevenuePeriodTypeId;
            }
            set
            {
                if (_RevenuePeriodTypeId != value)
                {
                    this.ReportPropertyChanging("RevenuePeriodTypeId");
                    _RevenuePeriodTypeId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RevenuePeriodTypeId");
                }
            }
        }
        private Nullable<global::System.Int64> _RevenuePeriodTypeId;
    
        /// <summary>
        /// There are no comments for FromPeriodNumber in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> FromPeriodNumber
        {
            get
            {
                return _FromPeriodNumber;
            }
            set
            {
                if (_FromPeriodNumber != value)
                {
                    this.ReportPropertyChanging("FromPeriodNumber");
                    this._FromPeriodNumber = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("FromPeriodNumber");
                    this.OnFromPeriodNumberChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _FromPeriodNumber;
    
        /// <summary>
        /// There are no comments for ToPeriodNumber in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> ToPeriodNumber
        {
            get
            {
                return _ToPeriodNumber;
            }
            set
            {
                if (_ToPeriodNumber != value)
                {
                    this.ReportPropertyChanging("ToPeriodNumber");
                    _ToPeriodNumber = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ToPeriodNumber");
                    this.OnToPeriodNumberChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _ToPeriodNumber;
    
        /// <summary>
        /// There are no comments for ShowDepartments in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowDepartments
        {
            get
            {
                return _ShowDepartments;
            }
            set
            {
                if (_ShowDepartments != value)
                {
                    this.ReportPropertyChanging("ShowDepartments");
                    _ShowDepartments = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowDepartments");
                }
            }
        }
        private global::System.Boolean _ShowDepartments;
    
        /// <summary>
        /// There are no comments for ShowResultsFor in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ShowResultsFor
        {
            get
            {
                return _ShowResultsFor;
            }
            set
            {
                if (_ShowResultsFor != value)
                {
                    this.ReportPropertyChanging("ShowResultsFor");
                    _ShowResultsFor = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowResultsFor");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for ShowIndividualResultsForEachPeriod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowIndividualResultsForEachPeriod
        {
            get
            {
                return _ShowIndividualResultsForEachPeriod;
            }
            set
            {
                if (_ShowIndividualResultsForEachPeriod != value)
                {
                    this.ReportPropertyChanging("ShowIndividualResultsForEachPeriod");
                    _ShowIndividualResultsForEachPeriod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowIndividualResultsForEachPeriod");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for ShowAggregateResults in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowAggregateResults
        {
            get
            {
                return _ShowAggregateResults;
            }
            set
            {
                if (_ShowAggregateResults != value)
                {
                    this.ReportPropertyChanging("ShowAggregateResults");
                    _ShowAggregateResults = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowAggregateResults");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for ShowSumResultsForEachPeriod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowSumResultsForEachPeriod
        {
            get
            {
                return _ShowSumResultsForEachPeriod;
            }
            set
            {
                if (_ShowSumResultsForEachPeriod != value)
                {
                    this.ReportPropertyChanging("ShowSumResultsForEachPeriod");
                    _ShowSumResultsForEachPeriod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowSumResultsForEachPeriod");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for ShowAverageResultsForEachPeriod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowAverageResultsForEachPeriod
        {
            get
            {
                return _ShowAverageResultsForEachPeriod;
            }
            set
            {
                if (_ShowAverageResultsForEachPeriod != value)
                {
                    this.ReportPropertyChanging("ShowAverageResultsForEachPeriod");
                    _ShowAverageResultsForEachPeriod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowAverageResultsForEachPeriod");
                }
            }
        }
        private global::System.Boolean _ShowAverageResultsForEachPeriod;
    
        /// <summary>
        /// There are no comments for ShowMinimumResultsForEachPeriod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowMinimumResultsForEachPeriod
        {
            get
            {
                return _ShowMinimumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMinimumResultsForEachPeriod != value)
                {
                    this.ReportPropertyChanging("ShowMinimumResultsForEachPeriod");
                    _ShowMinimumResultsForEachPeriod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowMinimumResultsForEachPeriod");
                }
            }
        }
        private global::System.Boolean _ShowMinimumResultsForEachPeriod;
    
        /// <summary>
        /// There are no comments for ShowMaximumResultsForEachPeriod in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowMaximumResultsForEachPeriod
        {
            get
            {
                return _ShowMaximumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMaximumResultsForEachPeriod != value)
                {
                    this.ReportPropertyChanging("ShowMaximumResultsForEachPeriod");
                    _ShowMaximumResultsForEachPeriod = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowMaximumResultsForEachPeriod");
                }
            }
        }
        private global::System.Boolean _ShowMaximumResultsForEachPeriod;
    
        /// <summary>
        /// There are no comments for ShowSumResultsForAllPeriods in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowSumResultsForAllPeriods
        {
            get
            {
                return _ShowSumResultsForAllPeriods;
            }
            set
            {
                if (_ShowSumResultsForAllPeriods != value)
                {
                    this.ReportPropertyChanging("ShowSumResultsForAllPeriods");
                    _ShowSumResultsForAllPeriods = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowSumResultsForAllPeriods");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for ShowAverageResultsForAllPeriods in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowAverageResultsForAllPeriods
        {
            get
            {
                return _ShowAverageResultsForAllPeriods;
            }
            set
            {
                if (_ShowAverageResultsForAllPeriods != value)
                {
                    this.ReportPropertyChanging("ShowAverageResultsForAllPeriods");
                    _ShowAverageResultsForAllPeriods = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowAverageResultsForAllPeriods");
                }
            }
        }
        private global::System.Boolean _ShowAverageResultsForAllPeriods;
    
        /// <summary>
        /// There are no comments for ShowMinimumResultsForAllPeriods in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowMinimumResultsForAllPeriods
        {
            get
            {
                return _ShowMinimumResultsForAllPeriods;
            }
            set
            {
                if (_ShowMinimumResultsForAllPeriods != value)
                {
                    this.ReportPropertyChanging("ShowMinimumResultsForAllPeriods");
                    _ShowMinimumResultsForAllPeriods = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowMinimumResultsForAllPeriods");
                }
            }
        }
        private global::System.Boolean _ShowMinimumResultsForAllPeriods;
    
        /// <summary>
        /// There are no comments for ShowMaximumResultsForAllPeriods in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean ShowMaximumResultsForAllPeriods
        {
            get
            {
                return _ShowMaximumResultsForAllPeriods;
            }
            set
            {
                if (_ShowMaximumResultsForAllPeriods != value)
                {
                    this.ReportPropertyChanging("ShowMaximumResultsForAllPeriods");
                    _ShowMaximumResultsForAllPeriods = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShowMaximumResultsForAllPeriods");
                }
            }
        }
        private global::System.Boolean _ShowMaximumResultsForAllPeriods;
    
        /// <summary>
        /// There are no comments for IsIgnoreZeroPayslips in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsIgnoreZeroPayslips
        {
            get
            {
                return _IsIgnoreZeroPayslips;
            }
            set
            {
                if (_IsIgnoreZeroPayslips != value)
                {
                    this.ReportPropertyChanging("IsIgnoreZeroPayslips");
                    _IsIgnoreZeroPayslips = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsIgnoreZeroPayslips");
                }
            }
        }
        private global::System.Boolean _IsIgnoreZeroPayslips;
    
        /// <summary>
        /// There are no comments for IsRollUpPrePay in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsRollUpPrePay
        {
            get
            {
                return _IsRollUpPrePay;
            }
            set
            {
                if (_IsRollUpPrePay != value)
                {
                    this.ReportPropertyChanging("IsRollUpPrePay");
                    _IsRollUpPrePay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsRollUpPrePay");
                }
            }
        }
        private global::System.Boolean _IsRollUpPrePay;
    
        /// <summary>
        /// There are no comments for IsSaved in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsSaved
        {
            get
            {
                return _IsSaved;
            }
            set
            {
                if (_IsSaved != value)
                {
                    this.ReportPropertyChanging("IsSaved");
                    _IsSaved = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsSaved");
                }
            }
        }
        private global::System.Boolean _IsSaved;
    
        /// <summary>
        /// There are no comments for IsFavourite in the schema.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean IsFavourite
        {
            get
            {
                return _IsFavourite;
            }
            set
            {
                if (_IsFavourite != value)
                {
                    this.ReportPropertyChanging("IsFavourite");
                    _IsFavourite = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsFavourite");
                }
            }
        }
        private global::System.Boolean _IsFavourite;
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<PayslipReportColumnAssociation> ColumnAssociations
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReportColumnAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<PayslipReportEmployeeAssociation> EmployeeAssociations
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PayslipReportEmployeeAssociation>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PayslipReportEmployeeAssociation>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReportEmployeeAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypePayslipReport", "PeriodType")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PeriodType PeriodType
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePayslipReport", "PeriodType").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePayslipReport", "PeriodType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<PeriodType> PeriodTypeReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePayslipReport", "PeriodType");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<PeriodType>("BrightPayModel.PeriodTypePayslipReport", "PeriodType", value);
                }
            }
        }

        #endregion

        #region IEntity Members

        global::System.Data.Entity.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

        #endregion
    }
}
