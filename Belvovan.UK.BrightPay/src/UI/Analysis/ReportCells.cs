using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Belvovan.UK.BrightPay.Data.Reporting;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// A cell of DataReportControl's grid: a bordered text block. Numbers are right-aligned.
    /// An ignorable cell (a spacer) has its text block tagged true, which leaves it out of the
    /// printed and exported report.
    /// </summary>
    public abstract class ReportCell : Border
    {
        protected ReportCell(bool isLast)
        {
            BorderBrush = Brushes.LightGray;
            BorderThickness = new Thickness(0, 0, isLast ? 0 : 0.5, 0.5);
            TextBlock = new TextBlock { Padding = new Thickness(4, 2, 4, 2), TextTrimming = TextTrimming.CharacterEllipsis };
            Child = TextBlock;
        }

        public TextBlock TextBlock { get; }

        public bool IsIgnorable
        {
            get { return TextBlock.Tag is bool tag && tag; }
            set { TextBlock.Tag = value; }
        }

        protected static bool IsNumeric(Type dataType)
        {
            return dataType == typeof(decimal) || dataType == typeof(double) || dataType == typeof(float) || dataType == typeof(int) || dataType == typeof(long) || dataType == typeof(short);
        }
    }

    /// <summary>
    /// A column heading. With a menu added, a small button beside the heading opens it (e.g. to
    /// order by or remove the column).
    /// </summary>
    public class HeaderCell : ReportCell
    {
        /// <summary>A blank heading: over the table names, or the spacer that ends the row.</summary>
        public HeaderCell(bool isTableName, bool isLast) : base(isLast)
        {
            TextBlock.SetResourceReference(StyleProperty, "ReportHeaderTextBlock");
        }

        /// <summary>The heading of a report column chosen by the user.</summary>
        public HeaderCell(IReportColumn column, bool isTableName, bool isLast) : base(isLast)
        {
            ColumnId = column.Id;
            TextBlock.Text = column.FriendlyName;
            TextBlock.SetResourceReference(StyleProperty, "ReportHeaderTextBlock");
        }

        /// <summary>The heading of a data table column.</summary>
        public HeaderCell(Type dataType, string columnName, bool isTableName, bool isLast) : base(isLast)
        {
            TextBlock.Text = columnName;
            if (IsNumeric(dataType)) TextBlock.TextAlignment = TextAlignment.Right;
            TextBlock.SetResourceReference(StyleProperty, IsNumeric(dataType) ? "ReportHeaderNumericTextBlock" : dataType == typeof(bool) ? "ReportHeaderBooleanTextBlock" : "ReportHeaderTextBlock");
        }

        /// <summary>The id of the report column headed, if any.</summary>
        public long? ColumnId { get; }

        public void AddButtonMenu(ContextMenu menu)
        {
            var button = new Button { Content = "▾", Padding = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center };
            button.Click += (sender, args) =>
            {
                menu.PlacementTarget = button;
                menu.Placement = PlacementMode.Bottom;
                menu.IsOpen = true;
            };
            var panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            Child = null;
            panel.Children.Add(button);
            panel.Children.Add(TextBlock);
            Child = panel;
        }
    }

    /// <summary>
    /// A cell of a report row: blank, a table name (or the label of an aggregate row), or a value
    /// formatted with the column's format. Alternate rows are shaded; aggregate rows are bold.
    /// A missing number shows as a dash.
    /// </summary>
    public class ItemCell : ReportCell
    {
        public ItemCell(bool isAlternate, bool isTableName, bool isLast) : base(isLast)
        {
            Shade(isAlternate);
        }

        public ItemCell(string text, bool isAlternate, bool isAggregate) : base(false)
        {
            TextBlock.Text = text;
            Shade(isAlternate);
            if (isAggregate) TextBlock.FontWeight = FontWeights.Bold;
        }

        public ItemCell(Type dataType, object value, string stringFormat, bool isAlternate, bool isAggregate, bool isTableName, bool isLast) : base(isLast)
        {
            bool isNumeric = IsNumeric(dataType);
            if (value == null || value == DBNull.Value) TextBlock.Text = isNumeric ? "–" : string.Empty;
            else if (value is IFormattable formattable) TextBlock.Text = formattable.ToString(stringFormat ?? (dataType == typeof(decimal) || dataType == typeof(double) ? "#,##0.00" : null), CultureInfo.CurrentCulture);
            else TextBlock.Text = value.ToString();
            if (isNumeric) TextBlock.TextAlignment = TextAlignment.Right;
            Shade(isAlternate);
            if (isAggregate) TextBlock.FontWeight = FontWeights.Bold;
        }

        private void Shade(bool isAlternate)
        {
            if (isAlternate) Background = new SolidColorBrush(Color.FromRgb(0xF4, 0xF4, 0xF4));
        }
    }

    /// <summary>
    /// The splitter at the right of a heading: dragging it resizes the column, and for a report
    /// column chosen by the user the new width is kept on its association.
    /// </summary>
    public class HeaderCellSplitter : GridSplitter
    {
        public HeaderCellSplitter() : this(null)
        {
        }

        public HeaderCellSplitter(IReportColumnAssociation association)
        {
            Width = 3;
            HorizontalAlignment = HorizontalAlignment.Right;
            Background = Brushes.Transparent;
            SetResourceReference(StyleProperty, "ReportHeaderGridSplitter");
            DragCompleted += (sender, args) =>
            {
                if (association != null) association.Width += args.HorizontalChange;
                this.FindAncestor<DataReportControl>()?.OnHeaderColumnResizeCompletedHandler(args);
            };
        }
    }
}
