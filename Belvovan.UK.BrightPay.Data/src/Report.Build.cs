using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Building a report: the closed payslips of its employees (all employees when it names none),
    /// period by period, a title row, then a row per payslip (or, for departments, per department)
    /// holding the values of its columns in their order, then the period's totals.
    /// </summary>
    public partial class Report : IEntityWithContext
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ReportShowResultsFor ShowResultsFor
        {
            get
            {
                return _ShowResultsFor;
            }
            set
            {
                if (_ShowResultsFor != value)
                {
                    ReportPropertyChanging("ShowResultsFor");
                    _ShowResultsFor = (ReportShowResultsFor)value;
                    ReportPropertyChanged("ShowResultsFor");
                }
            }
        }
        private ReportShowResultsFor _ShowResultsFor = ReportShowResultsFor.Items;

        #endregion

        [XmlIgnore]
        public Entities Context { get; set; }

        /// <summary>
        /// The rows of the report as last built.
        /// </summary>
        [XmlIgnore]
        public List<ReportRecord> Records { get; private set; } = new List<ReportRecord>();

        public void Build()
        {
            List<string> columns = ColumnAssociations.OrderBy(e => e.Order).Select(e => e.ColumnName).ToList();
            List<Employee> employees = EmployeeAssociations.Select(e => e.Employee).ToList();
            List<Payslip> payslips = Context.Payslips.Where(e => !e.IsOpen).ToList().Where(e => employees.Count == 0 || employees.Contains(e.Employee)).ToList();

            List<ReportRecord> records = new List<ReportRecord>();
            foreach (IGrouping<Period, Payslip> period in payslips.GroupBy(e => e.Period).OrderBy(e => e.Key.EndDate).ThenBy(e => e.Key.Type.Name))
            {
                records.Add(new ReportSectionTitleRecord(string.Format("{0} {1}", period.Key.Type.Name, period.Key.Number), string.Format("Ending {0:d MMMM yyyy}", period.Key.EndDate)));
                ReportDataRecord total = new ReportDataRecord(ReportDataRecordType.Aggregate) { AggregateGroupColumnValue = "Total" };
                List<Payslip> periodPayslips = period.OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name).ToList();
                if (ShowResultsFor == ReportShowResultsFor.Departments)
                {
                    var shares = periodPayslips.SelectMany(e => e.DepartmentAssociations.Any()
                        ? e.DepartmentAssociations.Select(f => new { Payslip = e, Department = f.Department.Name, f.Weighting })
                        : new[] { new { Payslip = e, Department = "No department", Weighting = 1m } });
                    foreach (var department in shares.GroupBy(e => e.Department).OrderBy(e => e.Key))
                    {
                        ReportDataRecord record = new ReportDataRecord(ReportDataRecordType.Group) { AggregateGroupColumnValue = department.Key };
                        foreach (var share in department)
                        {
                            for (int i = 0; i < columns.Count; i++)
                            {
                                object value = share.Payslip.Query(columns[i]);
                                if (IsNumeric(value))
                                {
                                    record.Increment(i, value is decimal amount ? Math.Round(amount * share.Weighting, 2, MidpointRounding.AwayFromZero) : value);
                                }
                            }
                        }

                        record.UseAggregateGroupName(0, 1);
                        AddToTotal(total, record, columns.Count);
                        records.Add(record);
                    }
                }
                else
                {
                    foreach (Payslip payslip in periodPayslips)
                    {
                        ReportDataRecord record = new ReportDataRecord(columns.Select(e => payslip.Query(e)).Select(e => e is Enum ? (object)((Enum)e).GetDescription() : e));
                        AddToTotal(total, record, columns.Count);
                        records.Add(record);
                    }
                }

                if (columns.Count > 0 && !IsNumeric(total[0]))
                {
                    total.UseAggregateGroupName(0, 1);
                }

                records.Add(total);
            }

            Records = records;
        }

        private static bool IsNumeric(object value)
        {
            return value is decimal || value is int || value is long;
        }

        private static void AddToTotal(ReportDataRecord total, ReportDataRecord record, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (IsNumeric(record[i]))
                {
                    total.Increment(i, record[i]);
                }
            }
        }
    }

    /// <summary>
    /// A column a report can show: the payslip property (or path) it reads, its heading and the type
    /// of its values.
    /// </summary>
    public class ReportColumn
    {
        private static List<ReportColumn> _columns;

        public string Name { get; private set; }

        public string FriendlyName { get; private set; }

        public ReportColumnDataType DataType { get; private set; }

        /// <summary>
        /// The column of that name: the employee's works number and names, or one of the payslip's
        /// columns (Payslip.GetColumns); null for a name no column has.
        /// </summary>
        public static ReportColumn GetColumn(string name)
        {
            if (_columns == null)
            {
                _columns = new[]
                {
                    new ReportColumn { Name = "WorksNumber", FriendlyName = "Works number", DataType = ReportColumnDataType.String },
                    new ReportColumn { Name = "Name", FriendlyName = "First name", DataType = ReportColumnDataType.String },
                    new ReportColumn { Name = "Surname", FriendlyName = "Surname", DataType = ReportColumnDataType.String }
                }.Concat(Payslip.GetColumns().Select(e => new ReportColumn { Name = e.PropertyName, FriendlyName = e.Description, DataType = GetDataType(e.Type) })).ToList();
            }

            return _columns.FirstOrDefault(e => e.Name == name);
        }

        private static ReportColumnDataType GetDataType(ColumnDataType type)
        {
            switch (type)
            {
                case ColumnDataType.Currency:
                    return ReportColumnDataType.Decimal;
                case ColumnDataType.Number:
                    return ReportColumnDataType.Double;
                case ColumnDataType.Integer:
                    return ReportColumnDataType.Int32;
                case ColumnDataType.Boolean:
                    return ReportColumnDataType.Boolean;
                default:
                    return ReportColumnDataType.String;
            }
        }
    }
}
