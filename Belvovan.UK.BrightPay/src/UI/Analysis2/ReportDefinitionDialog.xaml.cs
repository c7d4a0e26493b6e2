/*
 * Code-behind for the dialog that builds a payslip report query. The user picks filters and
 * selected columns. RunButton_Click turns them into an Entity SQL ObjectQuery over Periods,
 * Payslips and Employees with numbered parameters, stores it in Query and closes with DialogResult
 * true. Window_Loaded fills the column lists once, and the click handlers move items between the
 * collections that the XAML binds to. The filter row handler fills a reference column's combo box
 * from its own Entity SQL query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public partial class ReportDefinitionDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        /// <summary>
        /// Fixed list of sort directions for the order-by choosers to bind to.
        /// </summary>
        public List<OrderDirection> OrderDirections { get; private set; }
        public ObservableCollection<FilterableColumn> FilterableColumns { get; private set; }
        public ObservableCollection<Filter> Filters { get; private set; }
        public ObservableCollection<SelectableColumn> UnselectedColumns { get; private set; }
        public ObservableCollection<SelectableColumn> SelectedColumns { get; private set; }
        /// <summary>
        /// Stays null until RunButton_Click succeeds. A caller should read it only after the dialog
        /// returns true.
        /// </summary>
        public ObjectQuery<System.Data.Common.DbDataRecord> Query { get; private set; }

        /// <summary>
        /// The collections are made before InitializeComponent so bindings created there find
        /// non-null values. The properties raise no change notification, so later replacement would
        /// go unseen; only the contents change.
        /// </summary>
        public ReportDefinitionDialog()
        {
            this.OrderDirections = new List<OrderDirection>() { OrderDirection.Ascending, OrderDirection.Descending };
            this.FilterableColumns = new ObservableCollection<FilterableColumn>(new List<FilterableColumn>());
            this.Filters = new ObservableCollection<Filter>(new List<Filter>());
            this.UnselectedColumns = new ObservableCollection<SelectableColumn>(new List<SelectableColumn>());
            this.SelectedColumns = new ObservableCollection<SelectableColumn>(new List<SelectableColumn>());
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs when a filter row's column choice is pushed to its Filter. The sender's logical
        /// parent is the row panel, whose DataContext is that Filter. Only reference columns need a
        /// value list, so plain columns return early.
        /// </summary>
        void FilterableColumnComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            FrameworkElement filterPanel = (FrameworkElement)LogicalTreeHelper.GetParent((DependencyObject)sender);
            Filter filter = (Filter)filterPanel.DataContext;
            FilterableReferenceColumn column = filter.Column as FilterableReferenceColumn;
            if (column == null)
                return;
            string entitySqlQuery;
            // With one display member, the query selects the value member and that member.
            // Otherwise it selects the value member and then each of DisplayMembers in order, all
            // qualified by EntityName as the alias of EntitySet.
            if (!string.IsNullOrEmpty(column.DisplayMember))
                entitySqlQuery = string.Format("SELECT [{3}].[{0}], [{3}].[{1}] FROM [{2}] AS [{3}]", column.ValueMember,
                                               column.DisplayMember, column.EntitySet, column.EntityName);
            else
            {
                entitySqlQuery = string.Format("SELECT [{1}].[{0}]", column.ValueMember, column.EntityName);
                foreach (string displayMember in column.DisplayMembers)
                    entitySqlQuery += string.Format(", [{1}].[{0}]", displayMember, column.EntityName);
                entitySqlQuery += string.Format(" FROM [{0}] AS [{1}]", column.EntitySet, column.EntityName);
            }
            // Entity SQL runs against Entities when the combo box enumerates the query, not here.
            ObjectQuery<System.Data.Common.DbDataRecord> query = new ObjectQuery<System.Data.Common.DbDataRecord>(entitySqlQuery, Entities);
            ComboBox comboBox = (ComboBox)filterPanel.FindName("ReferenceComboBox");
            comboBox.SelectedValuePath = column.ValueMember;
            // A single display member uses DisplayMemberPath, and any template left from an
            // earlier multi-member column is cleared, because WPF does not allow both to be set.
            if (!string.IsNullOrEmpty(column.DisplayMember))
            {
                comboBox.ItemTemplate = null;
                comboBox.DisplayMemberPath = column.DisplayMember;
            }
            else
            {
                // For several display members, each item becomes a TextBlock whose text is a
                // MultiBinding over the members in DisplayMembers order. The converter found under
                // ConverterKey joins them, so it must expect that order and count.
                comboBox.DisplayMemberPath = null;
                DataTemplate template = new DataTemplate();
                FrameworkElementFactory stackPanel = new FrameworkElementFactory(typeof(TextBlock));
                template.VisualTree = stackPanel;
                MultiBinding multiBinding = new MultiBinding()
                {
                    Converter = (IMultiValueConverter)FindResource(column.ConverterKey),
                    Mode = BindingMode.OneWay
                };
                foreach (string displayMember in column.DisplayMembers)
                    multiBinding.Bindings.Add(new Binding(displayMember));
                stackPanel.SetBinding(TextBlock.TextProperty, multiBinding);
                comboBox.ItemTemplate = template;
            }
            comboBox.ItemsSource = query;
            // Starts each new reference filter with the first returned row chosen rather than no
            // selection.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Unsubscribes itself first, so the lists are filled once even if Loaded fires again.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs args)
        {
            this.Loaded -= Window_Loaded;
            foreach (FilterableColumn filterableColumn in GetFilterableColumnsForPayslips())
                this.FilterableColumns.Add(filterableColumn);
            // Starts with one filter on the first filterable column. This and every Add*Filter
            // handler index FilterableColumns[0], so that list must not be empty.
            this.Filters.Add(new Filter() { Column = this.FilterableColumns[0] });
            foreach (SelectableColumn selectableColumn in GetSelectableColumnsForPayslips())
                this.UnselectedColumns.Add(selectableColumn);
            // Each column's Index keeps its starting place in the list. UnselectColumnButton_Click
            // uses it to put a removed column back in the same slot.
            int i = 0;
            foreach (SelectableColumn selectableColumn in this.UnselectedColumns)
                selectableColumn.Index = i++;
        }

        void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Closing this way leaves Query null, and the caller sees false.
            this.DialogResult = false;
            this.Close();
        }

        void AddFilterButton_Click(object sender, RoutedEventArgs args)
        {
            Filter filter = (Filter)((FrameworkElement)sender).DataContext;
            // The new filter goes right after the row whose button was clicked, with the first
            // filterable column as its default.
            this.Filters.Insert(this.Filters.IndexOf(filter) + 1, new Filter() { Column = this.FilterableColumns[0] });
        }

        /// <summary>
        /// Used when no filters remain and there is no row whose button can be clicked.
        /// </summary>
        void AddFirstFilterButton_Click(object sender, RoutedEventArgs args) { this.Filters.Add(new Filter() { Column = this.FilterableColumns[0] }); }

        void RemoveFilterButton_Click(object sender, RoutedEventArgs args)
        {
            Filter filter = (Filter)((FrameworkElement)sender).DataContext;
            this.Filters.Remove(filter);
        }

        void SelectColumnButton_Click(object sender, RoutedEventArgs args)
        {
            SelectableColumn selectableColumn = (SelectableColumn)((FrameworkElement)sender).DataContext;
            this.UnselectedColumns.Remove(selectableColumn);
            this.SelectedColumns.Add(selectableColumn);
        }

        void UnselectColumnButton_Click(object sender, RoutedEventArgs args)
        {
            SelectableColumn selectableColumn = (SelectableColumn)((FrameworkElement)sender).DataContext;
            // Clears grouping and sorting so the column comes back plain if it is selected again.
            selectableColumn.IsGroupBy = false;
            selectableColumn.IsOrderBy = false;
            selectableColumn.OrderDirection = OrderDirection.Ascending;
            this.SelectedColumns.Remove(selectableColumn);
            // UnselectedColumns stays in ascending Index order. The loop finds the first entry
            // with an Index not below the returned one. Example: with indices 0, 2 and 5 left, a
            // column with Index 3 stops at 5 and is inserted between 2 and 5.
            int i = 0;
            while (this.UnselectedColumns.Count > i && this.UnselectedColumns[i].Index < selectableColumn.Index)
                ++i;
            this.UnselectedColumns.Insert(i, selectableColumn);
        }

        /// <summary>
        /// Builds the Entity SQL in three stages: the SELECT list from SelectedColumns, a fixed
        /// join, optional WHERE clauses from Filters, and optional ORDER BY clauses.
        /// ObjectParameters gather alongside and are attached after the query is made.
        /// </summary>
        void RunButton_Click(object sender, RoutedEventArgs args)
        {
            // With no selected columns, nothing is built and the dialog stays open.
            if (this.SelectedColumns.Count == 0)
                return;
            List<ObjectParameter> objectParameters = new List<ObjectParameter>();
            StringBuilder sqlCommandText = new StringBuilder();
            sqlCommandText.Append("SELECT");
            // The count++ > 0 test puts a single space before the first item and ", " before each
            // later one.
            int count = 0;
            foreach (SelectableColumn selectableColumn in this.SelectedColumns)
                sqlCommandText.AppendFormat("{2}{0} AS [{1}]", selectableColumn.Expression,
                                            !string.IsNullOrEmpty(selectableColumn.Alias)
                                                ? selectableColumn.Alias
                                                : selectableColumn.Expression.Substring(
                                                    selectableColumn.Expression.LastIndexOf('.') + 1),
                                            (count++ > 0 ? ", " : " "));
            // The aliases Period, Payslip and Employee must match the prefixes in the column
            // expressions from the Get*ForPayslips lists.
            sqlCommandText.Append(" FROM");
            sqlCommandText.Append(
                " Periods AS Period INNER JOIN Payslips AS Payslip ON Period.Id = Payslip.PeriodId INNER JOIN Employees AS Employee ON Payslip.EmployeeId = Employee.Id");
            // count now counts filters so parameter names follow filter order, starting at p1 rather
            // than p0.
            count = 0;
            if (this.Filters.Count > 0)
            {
                sqlCommandText.Append(" WHERE");
                // The first choice in the any/all box joins the filters with AND; any other index
                // uses OR.
                string conjunction = this.AnyOrAllComboBox.SelectedIndex == 0 ? "AND" : "OR";
                foreach (Filter filter in this.Filters)
                {
                    if (count++ > 0)
                        sqlCommandText.Append(" " + conjunction);
                    // The null tests take no parameter, but count has still been raised for them.
                    // Parameter numbers can therefore skip: filters HasAValue then Is make just
                    // p2.
                    if (filter.Operator == Operator.HasAValue)
                        sqlCommandText.AppendFormat(" {0} IS NOT NULL", filter.Column.Expression);
                    else if (filter.Operator == Operator.DoesNotHaveAValue)
                        sqlCommandText.AppendFormat(" {0} IS NULL", filter.Column.Expression);
                    else if (filter.Operator == Operator.Is)
                    {
                        sqlCommandText.AppendFormat(" {0} = @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.IsNot)
                    {
                        sqlCommandText.AppendFormat(" {0} <> @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.IsLessThan || filter.Operator == Operator.IsBefore)
                    {
                        sqlCommandText.AppendFormat(" {0} < @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.IsLessThanOrEqualTo || filter.Operator == Operator.IsOnOrBefore)
                    {
                        sqlCommandText.AppendFormat(" {0} <= @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.IsGreaterThan || filter.Operator == Operator.IsAfter)
                    {
                        sqlCommandText.AppendFormat(" {0} > @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.IsGreaterThanOrEqualTo || filter.Operator == Operator.IsOnOrAfter)
                    {
                        sqlCommandText.AppendFormat(" {0} >= @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, filter.GetValue()));
                    }
                    else if (filter.Operator == Operator.Contains)
                    {
                        // The LIKE operators wrap the filter value in % wildcards: both sides for
                        // contains, after for begins-with, before for ends-with. Example: value
                        // "Smi" with BeginsWith binds "Smi%". Any % or _ in the value stays a
                        // wildcard.
                        sqlCommandText.AppendFormat(" {0} LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("%{0}%", filter.GetValue())));
                    }
                    else if (filter.Operator == Operator.DoesNotContain)
                    {
                        sqlCommandText.AppendFormat(" {0} NOT LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("%{0}%", filter.GetValue())));
                    }
                    else if (filter.Operator == Operator.BeginsWith)
                    {
                        sqlCommandText.AppendFormat(" {0} LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("{0}%", filter.GetValue())));
                    }
                    else if (filter.Operator == Operator.DoesNotBeginWith)
                    {
                        sqlCommandText.AppendFormat(" {0} NOT LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("{0}%", filter.GetValue())));
                    }
                    else if (filter.Operator == Operator.EndsWith)
                    {
                        sqlCommandText.AppendFormat(" {0} LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("%{0}", filter.GetValue())));
                    }
                    else if (filter.Operator == Operator.DoesNotEndWith)
                    {
                        sqlCommandText.AppendFormat(" {0} NOT LIKE @p{1}", filter.Column.Expression, count);
                        objectParameters.Add(new ObjectParameter("p" + count, string.Format("%{0}", filter.GetValue())));
                    }
                }
            }
            // Restarts count for the comma handling in ORDER BY.
            count = 0;
            if (this.SelectedColumns.Any<SelectableColumn>(e => e.IsOrderBy))
            {
                sqlCommandText.Append(" ORDER BY");
                // Sorts by the bracketed output name from the SELECT list, not by the raw
                // expression, so both places must derive that name the same way. Only Descending
                // gives DESC; any other direction gives ASC.
                foreach (SelectableColumn selectableColumn in this.SelectedColumns.Where(e => e.IsOrderBy))
                    sqlCommandText.AppendFormat("{2}[{0}] {1}",
                                                !string.IsNullOrEmpty(selectableColumn.Alias)
                                                    ? selectableColumn.Alias
                                                    : selectableColumn.Expression.Substring(
                                                        selectableColumn.Expression.LastIndexOf('.') + 1),
                                                selectableColumn.OrderDirection != OrderDirection.Ascending
                                                    ? "DESC"
                                                    : "ASC", (count++ > 0 ? ", " : " "));
            }
            this.Query = new ObjectQuery<System.Data.Common.DbDataRecord>(sqlCommandText.ToString(), Entities);
            foreach (ObjectParameter objectParameter in objectParameters)
                this.Query.Parameters.Add(objectParameter);
            // Setting DialogResult true is the sign to the caller that Query is ready.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Expressions use the aliases from the FROM clause in RunButton_Click. The first entry
        /// becomes the default column of every new filter.
        /// </summary>
        public static List<FilterableColumn> GetFilterableColumnsForPayslips()
        {
            return new List<FilterableColumn>()
                {
                    new FilterableColumn("Employee.Name", "Name", DataType.String),
                    new FilterableColumn("Employee.Surname", "Surname", DataType.String),
                    new FilterableReferenceColumn("Employee.GenderId", "Gender", "Genders", "Id", "Name", false),
                    new FilterableColumn("Employee.WorksNumber", "Works Number", DataType.String),
                    new FilterableColumn("Employee.NationalInsuranceNumber", "National Insurance Number", DataType.String),
                    new FilterableColumn("Payslip.SumOfPayments", "Sum of Payments", DataType.Currency),
                    new FilterableColumn("Payslip.TaxablePay", "Taxable Pay", DataType.Currency),
                    new FilterableColumn("Payslip.Tax", "Tax", DataType.Currency),
                    new FilterableColumn("Payslip.EmployeeNIContribution", "Employee NI Contribution", DataType.Currency),
                    new FilterableColumn("Payslip.EmployerNIContribution", "Employer NI Contribution", DataType.Currency),
                    new FilterableColumn("Payslip.StudentLoanDeduction", "StudentLoanDeduction", DataType.Currency),
                    new FilterableReferenceColumn("Payslip.EmployeeId", "Employee", "Employees", "Id", new string[] { "Name", "MiddleName", "Surname", "Title", "WorksNumber", "NationalInsuranceNumber" }, "EmployeeToStringConverter", false)
                };
        }

        /// <summary>
        /// List order becomes each column's Index in Window_Loaded, which sets where unselected
        /// columns return.
        /// </summary>
        public static List<SelectableColumn> GetSelectableColumnsForPayslips()
        {
            return new List<SelectableColumn>()
                {
                    new SelectableColumn("Employee.Name", "Name", DataType.String),
                    new SelectableColumn("Employee.Surname", "Surname", DataType.String),
                    new SelectableColumn("Employee.WorksNumber", "Works Number", DataType.String) {Alias = "Cheese"},
                    new SelectableColumn("Employee.NationalInsuranceNumber", "National Insurance Number", DataType.String),
                    new SelectableColumn("Payslip.SumOfPayments", "Sum of Payments", DataType.Currency),
                    new SelectableColumn("Payslip.TaxablePay", "Taxable Pay", DataType.Currency),
                    new SelectableColumn("Payslip.Tax", "Tax", DataType.Currency),
                    new SelectableColumn("Payslip.EmployeeNIContribution", "Employee NI Contribution", DataType.Currency),
                    new SelectableColumn("Payslip.EmployerNIContribution", "Employer NI Contribution", DataType.Currency),
                    new SelectableColumn("Payslip.StudentLoanDeduction", "StudentLoanDeduction", DataType.Currency)
                };
        }
    }
}
