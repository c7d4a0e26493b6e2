using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Building a payslip report: the columns it may show, and its results as the report screen
    /// shows them (a table for each period of its range, then one for all the periods).
    /// </summary>
    public partial class PayslipReport
    {
        /// <summary>
        /// Adds to the file the columns a payslip report may show that it lacks: the employee's
        /// works number and names and each of the payslip's columns (Payslip.GetColumns), with the
        /// data types they name.
        /// </summary>
        public static void AddColumns(Entities context)
        {
            List<DataType> dataTypes = context.DataTypes.ToList().Concat(context.Local<DataType>()).Distinct().ToList();
            foreach (ReportColumnDataType type in Enum.GetValues(typeof(ReportColumnDataType)).Cast<ReportColumnDataType>().OrderBy(e => e).Where(e => !dataTypes.Any(d => d.Name == e.ToString())))
            {
                DataType dataType = new DataType { Name = type.ToString() };
                context.DataTypes.AddObject(dataType);
                dataTypes.Add(dataType);
            }

            List<string> names = context.PayslipReportColumns.Select(e => e.Name).ToList().Concat(context.Local<PayslipReportColumn>().Select(e => e.Name)).ToList();
            string[] employeeColumns = { "WorksNumber", "Name", "Surname" };
            foreach (string name in employeeColumns.Concat(Payslip.GetColumns().Select(e => e.PropertyName)).Where(e => !names.Contains(e)))
            {
                ReportColumn column = ReportColumn.GetColumn(name);
                context.PayslipReportColumns.AddObject(new PayslipReportColumn
                {
                    Name = name,
                    FriendlyName = column.FriendlyName,
                    DataType = dataTypes.First(e => e.Name == column.DataType.ToString()),
                    Category = employeeColumns.Contains(name) ? 1 : 2,
                    DefaultWidth = 100
                });
            }
        }

        /// <summary>
        /// The report's results: for each period of its range with finalised payslips of its
        /// employees, a table (named after the period) of a row for each payslip, in the order of
        /// its orderings, else of the employees' names, and the sum, average, minimum and maximum
        /// rows it shows; then a table of those over all the periods. There is always one table,
        /// which holds the columns.
        /// </summary>
        public DataSet GetDataSet()
        {
            Entities context = Entities.GetContext(this);
            List<PayslipReportColumnAssociation> columns = ColumnAssociations.OrderBy(e => e.Order).ToList();
            List<Employee> employees = EmployeeAssociations.Select(e => e.Employee).ToList();
            long? periodTypeId = PeriodTypeId;
            int? fromNumber = FromPeriodNumber;
            int? toNumber = ToPeriodNumber;
            List<Payslip> payslips = context.Payslips.Where(e => !e.IsOpen && e.Period.PeriodTypeId == periodTypeId && e.Period.Number >= fromNumber && e.Period.Number <= toNumber).ToList()
                .Where(e => employees.Contains(e.Employee)).ToList();

            DataSet dataSet = new DataSet();
            foreach (IGrouping<Period, Payslip> period in payslips.GroupBy(e => e.Period).OrderBy(e => e.Key.Number))
            {
                DataTable table = CreateTable(string.Format("{0} {1}", period.Key.Type.Name, period.Key.Number), columns);
                if (ShowIndividualResultsForEachPeriod)
                {
                    foreach (Payslip payslip in Order(period, columns))
                    {
                        table.Rows.Add(columns.Select(e => GetValue(payslip, e)).ToArray());
                    }
                }

                AddAggregates(table, period.ToList(), columns, ShowSumResultsForEachPeriod, ShowAverageResultsForEachPeriod, ShowMinimumResultsForEachPeriod, ShowMaximumResultsForEachPeriod);
                dataSet.Tables.Add(table);
            }

            if (ShowSumResultsForAllPeriods || ShowAverageResultsForAllPeriods || ShowMinimumResultsForAllPeriods || ShowMaximumResultsForAllPeriods || dataSet.Tables.Count == 0)
            {
                DataTable table = CreateTable("All periods", columns);
                AddAggregates(table, payslips, columns, ShowSumResultsForAllPeriods, ShowAverageResultsForAllPeriods, ShowMinimumResultsForAllPeriods, ShowMaximumResultsForAllPeriods);
                dataSet.Tables.Add(table);
            }

            return dataSet;
        }

        private static DataTable CreateTable(string name, List<PayslipReportColumnAssociation> columns)
        {
            DataTable table = new DataTable(name);
            foreach (PayslipReportColumnAssociation association in columns)
            {
                DataColumn column = table.Columns.Add(association.Column.Name, GetType(association));
                column.ExtendedProperties["ReportColumnAssociation"] = association;
                if (column.DataType == typeof(decimal))
                {
                    column.ExtendedProperties["StringFormat"] = "N2";
                }
            }

            table.ExtendedProperties["AggregateRows"] = new Dictionary<int, string>();
            return table;
        }

        private static Type GetType(PayslipReportColumnAssociation association)
        {
            switch (ReportColumn.GetColumn(association.Column.Name)?.DataType)
            {
                case ReportColumnDataType.Decimal:
                    return typeof(decimal);
                case ReportColumnDataType.Double:
                    return typeof(double);
                case ReportColumnDataType.Int32:
                    return typeof(int);
                case ReportColumnDataType.Boolean:
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        private static object GetValue(Payslip payslip, PayslipReportColumnAssociation association)
        {
            object value = payslip.Query(association.Column.Name);
            return value is Enum ? ((Enum)value).GetDescription() : value ?? DBNull.Value;
        }

        /// <summary>
        /// The payslips by the report's orderings (priority first), else by the employees' names.
        /// </summary>
        private static IEnumerable<Payslip> Order(IEnumerable<Payslip> payslips, List<PayslipReportColumnAssociation> columns)
        {
            IOrderedEnumerable<Payslip> ordered = payslips.OrderBy(e => 0);
            foreach (PayslipReportColumnAssociation association in columns.Where(e => e.ResultsOrderPriority != null).OrderBy(e => e.ResultsOrderPriority))
            {
                ordered = association.IsReverseResultsOrder ? ordered.ThenByDescending(e => e.Query(association.Column.Name), Comparer<object>.Default) : ordered.ThenBy(e => e.Query(association.Column.Name), Comparer<object>.Default);
            }

            return ordered.ThenBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name);
        }

        /// <summary>
        /// Adds the chosen aggregate rows of the payslips' numeric columns, named in the table's
        /// AggregateRows.
        /// </summary>
        private static void AddAggregates(DataTable table, List<Payslip> payslips, List<PayslipReportColumnAssociation> columns, bool isSum, bool isAverage, bool isMinimum, bool isMaximum)
        {
            var aggregates = new List<KeyValuePair<string, Func<IEnumerable<decimal>, decimal>>>();
            if (isSum) aggregates.Add(new KeyValuePair<string, Func<IEnumerable<decimal>, decimal>>("Sum", e => e.Sum()));
            if (isAverage) aggregates.Add(new KeyValuePair<string, Func<IEnumerable<decimal>, decimal>>("Average", e => Math.Round(e.Average(), 2, MidpointRounding.AwayFromZero)));
            if (isMinimum) aggregates.Add(new KeyValuePair<string, Func<IEnumerable<decimal>, decimal>>("Minimum", e => e.Min()));
            if (isMaximum) aggregates.Add(new KeyValuePair<string, Func<IEnumerable<decimal>, decimal>>("Maximum", e => e.Max()));
            if (payslips.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<string, Func<IEnumerable<decimal>, decimal>> aggregate in aggregates)
            {
                ((Dictionary<int, string>)table.ExtendedProperties["AggregateRows"])[table.Rows.Count] = aggregate.Key;
                table.Rows.Add(columns.Select((e, i) =>
                {
                    Type type = table.Columns[i].DataType;
                    if (type != typeof(decimal) && type != typeof(double) && type != typeof(int))
                    {
                        return DBNull.Value;
                    }

                    return Convert.ChangeType(aggregate.Value(payslips.Select(p => Convert.ToDecimal(p.Query(e.Column.Name) ?? 0))), type);
                }).ToArray());
            }
        }
    }
}
