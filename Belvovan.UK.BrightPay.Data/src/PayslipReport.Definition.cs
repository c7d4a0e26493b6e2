using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.UK.BrightPay.Data.Reporting;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What a payslip report covers (the pay frequency and its periods from and to) and which
    /// results it shows: each period's payslips, the sum, average, minimum and maximum of each
    /// period, and of all the periods. A saved report is listed to be run again.
    /// </summary>
    public partial class PayslipReport : IEntityWithContext
    {
        /// <summary>
        /// The file's Entities, set when the report is added or read, so a new report not saved
        /// yet finds its payslips and associations.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Entities Context { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PeriodTypeId { get => _PeriodTypeId; set => Set(ref _PeriodTypeId, value, nameof(PeriodTypeId)); }
        private long? _PeriodTypeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? FromPeriodNumber { get => _FromPeriodNumber; set => Set(ref _FromPeriodNumber, value, nameof(FromPeriodNumber)); }
        private int? _FromPeriodNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? ToPeriodNumber { get => _ToPeriodNumber; set => Set(ref _ToPeriodNumber, value, nameof(ToPeriodNumber)); }
        private int? _ToPeriodNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowIndividualResultsForEachPeriod { get => _ShowIndividualResultsForEachPeriod; set => Set(ref _ShowIndividualResultsForEachPeriod, value, nameof(ShowIndividualResultsForEachPeriod)); }
        private bool _ShowIndividualResultsForEachPeriod = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowSumResultsForEachPeriod { get => _ShowSumResultsForEachPeriod; set => Set(ref _ShowSumResultsForEachPeriod, value, nameof(ShowSumResultsForEachPeriod)); }
        private bool _ShowSumResultsForEachPeriod = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowAverageResultsForEachPeriod { get => _ShowAverageResultsForEachPeriod; set => Set(ref _ShowAverageResultsForEachPeriod, value, nameof(ShowAverageResultsForEachPeriod)); }
        private bool _ShowAverageResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMinimumResultsForEachPeriod { get => _ShowMinimumResultsForEachPeriod; set => Set(ref _ShowMinimumResultsForEachPeriod, value, nameof(ShowMinimumResultsForEachPeriod)); }
        private bool _ShowMinimumResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMaximumResultsForEachPeriod { get => _ShowMaximumResultsForEachPeriod; set => Set(ref _ShowMaximumResultsForEachPeriod, value, nameof(ShowMaximumResultsForEachPeriod)); }
        private bool _ShowMaximumResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowSumResultsForAllPeriods { get => _ShowSumResultsForAllPeriods; set => Set(ref _ShowSumResultsForAllPeriods, value, nameof(ShowSumResultsForAllPeriods)); }
        private bool _ShowSumResultsForAllPeriods = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowAverageResultsForAllPeriods { get => _ShowAverageResultsForAllPeriods; set => Set(ref _ShowAverageResultsForAllPeriods, value, nameof(ShowAverageResultsForAllPeriods)); }
        private bool _ShowAverageResultsForAllPeriods;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMinimumResultsForAllPeriods { get => _ShowMinimumResultsForAllPeriods; set => Set(ref _ShowMinimumResultsForAllPeriods, value, nameof(ShowMinimumResultsForAllPeriods)); }
        private bool _ShowMinimumResultsForAllPeriods;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMaximumResultsForAllPeriods { get => _ShowMaximumResultsForAllPeriods; set => Set(ref _ShowMaximumResultsForAllPeriods, value, nameof(ShowMaximumResultsForAllPeriods)); }
        private bool _ShowMaximumResultsForAllPeriods;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSaved { get => _IsSaved; set => Set(ref _IsSaved, value, nameof(IsSaved)); }
        private bool _IsSaved;

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                ReportPropertyChanging(propertyName);
                field = value;
                ReportPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Covers the suggested pay frequency where it has finalised payslips, else the pay
        /// frequency of the finalised payslips (the latest).
        /// </summary>
        public void GuessPeriodType(PeriodType suggestedPeriodType)
        {
            List<Payslip> closed = Entities.GetContext(this).Payslips.Where(e => !e.IsOpen).ToList();
            PeriodTypeId = suggestedPeriodType != null && closed.Any(e => e.Period.PeriodTypeId == suggestedPeriodType.Id)
                ? suggestedPeriodType.Id
                : closed.OrderByDescending(e => e.Period.EndDate).FirstOrDefault()?.Period.PeriodTypeId;
        }

        /// <summary>
        /// Sets the employees and columns (in their order) the report shows, as chosen in its
        /// definition, and the orderings of its results; a column kept keeps its width.
        /// </summary>
        public void SetDefinition(IEnumerable<Employee> employees, IEnumerable<PayslipReportColumn> columns, IEnumerable<OrderInstruction> orderInstructions)
        {
            Entities context = Entities.GetContext(this);
            List<Employee> employeeList = employees.ToList();
            List<PayslipReportColumn> columnList = columns.ToList();
            foreach (PayslipReportEmployeeAssociation association in EmployeeAssociations.Where(e => !employeeList.Contains(e.Employee)).ToList())
            {
                context.DeleteObject(association);
            }

            foreach (Employee employee in employeeList.Where(e => !EmployeeAssociations.Any(a => a.Employee == e)))
            {
                EmployeeAssociations.Add(new PayslipReportEmployeeAssociation { Employee = employee });
            }

            foreach (PayslipReportColumnAssociation association in ColumnAssociations.Where(e => !columnList.Contains(e.Column)).ToList())
            {
                context.DeleteObject(association);
            }

            List<OrderInstruction> instructions = orderInstructions.ToList();
            for (int i = 0; i < columnList.Count; i++)
            {
                PayslipReportColumnAssociation association = ColumnAssociations.FirstOrDefault(e => e.Column == columnList[i]);
                if (association == null)
                {
                    association = new PayslipReportColumnAssociation { Column = columnList[i], Width = columnList[i].DefaultWidth };
                    ColumnAssociations.Add(association);
                }

                OrderInstruction instruction = instructions.FirstOrDefault(e => e.Column == columnList[i]);
                association.Order = i;
                association.ResultsOrderPriority = instruction?.Priority;
                association.IsReverseResultsOrder = instruction?.Direction == OrderDirection.Descending;
            }
        }

        /// <summary>
        /// Deletes the report with its columns and employees.
        /// </summary>
        public void Delete()
        {
            Entities context = Entities.GetContext(this);
            foreach (EntityObject association in ColumnAssociations.Cast<EntityObject>().Concat(EmployeeAssociations).ToList())
            {
                context.DeleteObject(association);
            }

            context.DeleteObject(this);
        }
    }

    /// <summary>
    /// An ordering of a payslip report's results: by a column, in a direction, with its priority
    /// among the orderings.
    /// </summary>
    public partial class OrderInstruction : INotifyPropertyChanged
    {
        private int _priority;

        public event PropertyChangedEventHandler PropertyChanged;

        public OrderInstruction(PayslipReportColumn column, OrderDirection direction, int priority)
        {
            Column = column;
            Direction = direction;
            Priority = priority;
        }

        public PayslipReportColumn Column { get; set; }

        public OrderDirection Direction { get; set; }

        public int Priority
        {
            get => _priority;
            set
            {
                if (_priority != value)
                {
                    _priority = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Priority)));
                }
            }
        }
    }
}
