using System.ComponentModel;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    /// <summary>
    /// A column a report can be filtered on: its Entity SQL expression (e.g. "Payslip.Tax"), the
    /// name shown and its type, which decides the operators offered.
    /// </summary>
    public class FilterableColumn
    {
        public string Expression { get; }

        public string Name { get; }

        public DataType DataType { get; }

        public FilterableColumn(string expression, string name, DataType dataType)
        {
            Expression = expression;
            Name = name;
            DataType = dataType;
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A column holding the id of a row of another entity set (e.g. "Employee.GenderId" of
    /// Genders): the filter offers that set's rows, showing DisplayMember, or DisplayMembers joined
    /// by the converter resource named ConverterKey, and filtering on ValueMember.
    /// </summary>
    public class FilterableReferenceColumn : FilterableColumn
    {
        public string EntitySet { get; }

        /// <summary>The alias of a row of the set in the query, e.g. "Gender" for "Genders".</summary>
        public string EntityName => EntitySet.EndsWith("s") ? EntitySet.Substring(0, EntitySet.Length - 1) : EntitySet;

        public string ValueMember { get; }

        public string DisplayMember { get; }

        public string[] DisplayMembers { get; }

        public string ConverterKey { get; }

        public FilterableReferenceColumn(string expression, string name, string entitySet, string valueMember, string displayMember, bool isMultiple)
            : base(expression, name, isMultiple ? DataType.MultiIdReference : DataType.IdReference)
        {
            EntitySet = entitySet;
            ValueMember = valueMember;
            DisplayMember = displayMember;
        }

        public FilterableReferenceColumn(string expression, string name, string entitySet, string valueMember, string[] displayMembers, string converterKey, bool isMultiple)
            : base(expression, name, isMultiple ? DataType.MultiIdReference : DataType.IdReference)
        {
            EntitySet = entitySet;
            ValueMember = valueMember;
            DisplayMembers = displayMembers;
            ConverterKey = converterKey;
        }
    }

    /// <summary>
    /// A column a report can show: its expression, name and type, and the alias, grouping and
    /// ordering the user chose for it. Index keeps its place in the list of columns.
    /// </summary>
    public class SelectableColumn : INotifyPropertyChanged
    {
        private string _alias;
        private bool _isGroupBy;
        private bool _isOrderBy;
        private OrderDirection _orderDirection;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Expression { get; }

        public string Name { get; }

        public DataType DataType { get; }

        public int Index { get; set; }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; OnPropertyChanged(nameof(Alias)); }
        }

        public bool IsGroupBy
        {
            get { return _isGroupBy; }
            set { _isGroupBy = value; OnPropertyChanged(nameof(IsGroupBy)); }
        }

        public bool IsOrderBy
        {
            get { return _isOrderBy; }
            set { _isOrderBy = value; OnPropertyChanged(nameof(IsOrderBy)); }
        }

        public OrderDirection OrderDirection
        {
            get { return _orderDirection; }
            set { _orderDirection = value; OnPropertyChanged(nameof(OrderDirection)); }
        }

        public SelectableColumn(string expression, string name, DataType dataType)
        {
            Expression = expression;
            Name = name;
            DataType = dataType;
        }

        public override string ToString() => Name;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
