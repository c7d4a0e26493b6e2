/*
 * Builds a payroll period summary from a list of payslips, taking the period and employer from the
 * first payslip. The employer's PeriodSummaryColumns setting selects which Payslip columns appear
 * in the table. Each cell value is read from a payslip by reflection on the column's property
 * name, either from the payslip itself or from its previous payslip. AddCell formats the value
 * according to the column's type and adds an arrow showing a rise or fall against the previous
 * payslip's value. An optional total row reads its values from the supplied totals by the same
 * property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Win32;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Table = Belvovan.Utilities.Documents.Table;
using static Belvovan.Utilities.DebugUtilities;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class PeriodSummaryDocument : FlowDocument
    {
        public PeriodSummaryDocument(List<Payslip> payslips, ColumnDataTotals totals, string additionalSubtitleText = null)
        {

            IsRepeatTableHeaders = true;
            // The payslip list must not be empty; an empty list throws here.
            Period period = payslips[0].Period;
            Entities context = period.Context;

            AddRange(
                DocumentUtilities.GetTitleParagraph($"{period.Type.Name} {period.Number}", $"Ending {period.EndDate:dddd, d MMMM, yyyy}"),
                new Paragraph($"{context.Employer.Name} \u00A0·\u00A0 {context.Employer.EmployerRegistrationNumber}" + (!string.IsNullOrEmpty(additionalSubtitleText) ? " \u00A0·\u00A0 " + additionalSubtitleText : null)).WithClass("lead"));
            var table = new Table();
            Add(table);

            // Column order follows Payslip.GetColumns, not the order in the setting. Any name in
            // the setting that matches no column is ignored.
            var propertyNames = context.Employer.PeriodSummaryColumns.Split(';');
            var columns = Payslip.GetColumns().Where(e => propertyNames.Contains(e.PropertyName)).ToList();
            // The first column holds the left-aligned employee name, and each selected column is
            // right-aligned, all with the same width value.
            table.SetColumns(new[] { new TableColumn(1.0, "Left") }.Concat(columns.Select(e => new TableColumn(1.0, "Right"))));
            table.AddHeader(
                new TableRow(new[] { "Employee" }.Concat(columns.Select(e => e.ColumnTitle))) { CellClassName = "th" });

            foreach (var payslip in payslips)
            {
                var row = new TableRow();
                table.Add(row);
                AddCell(row, null, payslip.Employee.FullName);

                foreach (var column in columns)
                {
                    // A name such as "PreviousPayslip.X" has its prefix removed and reads X from
                    // the previous payslip. When there is no previous payslip, the cell shows a
                    // dash. No previous value is passed here, so these cells never get an arrow.
                    if (column.PropertyName.StartsWith("PreviousPayslip."))
                    {
                        var property = typeof(Payslip).GetProperty(
                            column.PropertyName.Replace("PreviousPayslip.", string.Empty),
                            BindingFlags.Instance | BindingFlags.Public);
                        AddCell(row, column, payslip.PreviousPayslip == null ? null : property.GetValue(payslip.PreviousPayslip));
                    }
                    else
                    {
                        // The property name must match a public instance property of Payslip.
                        var property = typeof(Payslip).GetProperty(column.PropertyName, BindingFlags.Instance | BindingFlags.Public);
                        // The previous payslip's value of the same property is passed so AddCell
                        // can mark the change.
                        AddCell(row, column, property.GetValue(payslip), payslip.PreviousPayslip == null ? null : property.GetValue(payslip.PreviousPayslip));
                    }


                }
            }

            if (totals != null)
            {
                var tfRow = new TableRow { CellClassName = "tf" };
                table.Add(tfRow);
                // With 3 payslips this reads "Total (3 employees)"; with a single payslip it reads
                // just "Total".
                AddCell(tfRow, null, "Total" + (payslips.Count > 1 ? $" ({payslips.Count} employees)" : null));

                foreach (var column in columns)
                    AddCell(tfRow, column, totals[column.PropertyName]);
            }


            // The "m" class renders the arrow small and grey.
            DocumentUtilities.WithDefaultTableClasses(this).SetClasses(new Class<Paragraph>("lead", "font-size:16"),
                new Class<Inline>("m", "color:#aaaaaa;font-size:10"));
        }

        /// <summary>
        /// Label cells pass a null column and are written as plain text.
        /// </summary>
        private void AddCell(TableRow row, ColumnData column, object value, object previousValue = null)
        {
            var cell = new TableCell();
            row.Add(cell);

            var paragraph = new Paragraph();
            cell.Add(paragraph);

            if (column != null && value != null)
            {
                // The casts require the value's runtime type to match the column type: decimal for
                // Currency and Number, int for Integer. For example, a Currency value of 1234.5m
                // prints as "€1,234.50", and a Number value of 2.5m prints as "2.5".
                if (column.Type == ColumnDataType.Currency)
                    paragraph.Add($"{"€"}{(decimal)value:N02}");
                else if (column.Type == ColumnDataType.Number)
                    paragraph.Add($"{(decimal)value:#,0.####}");
                else if (column.Type == ColumnDataType.Integer)
                    paragraph.Add($"{(int)value:N}");
                else if (column.Type == ColumnDataType.Boolean)
                    paragraph.Add((value is bool && (bool)value ? "Yes" : "No") ?? "");
                else
                    paragraph.Add((value?.ToString()) ?? "–");

            }
            else
            {
                // A null value prints as an en dash.
                paragraph.Add((value?.ToString()) ?? "–");
            }

            if (value != null && previousValue != null && value.GetType().IsNumericType() && previousValue.GetType().IsNumericType())
            {
                var inline = new Inline().WithClass("m");
                // Both values come from the same property, so CompareTo is always comparing values
                // of the same type.
                var diff = ((IComparable)value).CompareTo((IComparable)previousValue);
                if (diff > 0)
                    inline.Text = "\u00A0▲";
                else if (diff < 0)
                    inline.Text = "\u00A0▼";

                // When the two values are equal, the inline is still added, but with no text.
                paragraph.Inlines.Add(inline);
            }
        }
    }    
    
}
