/*
 * Builds a printable flow document with one calendar section per employee. Each section has a grid
 * of month tables, laid out one, two or three months per row, followed by a colour-keyed leave
 * summary and an optional notes summary for the same date range. The constructor first normalises
 * the six leave colours into fields, then builds every section, and finally registers the style
 * classes that the cells and paragraphs refer to by ClassName. GetMonthTable paints each day cell
 * from the employee's day records, GetColor maps summary event types to the same colours, and
 * GetPartColor gives part days a half-transparent tint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents {
    public class CalendarDocument : FlowDocument {
        private readonly string _annualLeaveHexColor;
        private readonly string _unpaidLeaveHexColor;
        private readonly string _absenceHexColor;
        private readonly string _onStrikeHexColor;
        private readonly string _sickLeaveHexColor;
        private readonly string _parentingLeaveHexColor;

        public CalendarDocument(IEnumerable<Employee> employees, int startYear, int startMonth, int numberOfMonths, string annualLeaveHexColor, string unpaidLeaveHexColor, string absenceHexColor, string onStrikeHexColor, string sickLeaveHexColor, string parentingLeaveHexColor) {
            // A nine-character colour has the two characters after '#' dropped, so "#ff112233"
            // becomes "#112233"; colours of any other length are kept unchanged.
            _annualLeaveHexColor = annualLeaveHexColor.Length == 9 ? $"#{annualLeaveHexColor.Substring(3)}" : annualLeaveHexColor;
            _unpaidLeaveHexColor = unpaidLeaveHexColor.Length == 9 ? $"#{unpaidLeaveHexColor.Substring(3)}" : unpaidLeaveHexColor;
            _absenceHexColor = absenceHexColor.Length == 9 ? $"#{absenceHexColor.Substring(3)}" : absenceHexColor;
            _onStrikeHexColor = onStrikeHexColor.Length == 9 ? $"#{onStrikeHexColor.Substring(3)}" : onStrikeHexColor;
            _sickLeaveHexColor = sickLeaveHexColor.Length == 9 ? $"#{sickLeaveHexColor.Substring(3)}" : sickLeaveHexColor;
            _parentingLeaveHexColor = parentingLeaveHexColor.Length == 9 ? $"#{parentingLeaveHexColor.Substring(3)}" : parentingLeaveHexColor;
            foreach (var employee in employees) {
                Add(DocumentUtilities.GetTitleParagraph($"{employee.FullName}", "Calendar", true));
                // Months per row: 1 month gives 1, 2 to 4 months give 2, and 5 or more give 3. The
                // table always has five columns, month columns of width 0.96/nit separated by 0.02
                // spacers; with nit 3 that is 3 × 0.32 + 2 × 0.02 = 1.0.
                int nit = numberOfMonths == 1 ? 1 : numberOfMonths <= 4 ? 2 : 3;
                var table = new Table(new TableColumn(0.96/nit), new TableColumn(0.02), new TableColumn(0.96 / nit), new TableColumn(0.02), new TableColumn(0.96 / nit));
                Add(table);
                TableRow currentRow = null;
                var date = DateTimeUtilities.Utc(startYear, startMonth, 1);
                for (var m = 0; m < numberOfMonths; m++) {
                    // A new row starts at every multiple of nit, so with nit 3 months 0, 3, 6 each
                    // open a row.
                    if (currentRow == null || m % nit == 0) {
                        currentRow = new TableRow();
                        table.Add(currentRow);
                    }
                    // A spacer cell goes before the second and third month of a row so months fall
                    // in the month columns; with nit 1 the remainder is always 0 and no spacer is
                    // added.
                    if (m % nit == 1 || m % nit == 2) {
                        var spacer = new TableCell("\u00A0");
                        currentRow.Add(spacer);
                    }
                    var cell = new TableCell();
                    currentRow.Add(cell);
                    {
                        var day = cell;
                        day.Add(new Paragraph(date.ToString("MMMM yyyy")) { ClassName = "h3" });
                    }
                    cell.Add(GetMonthTable(employee, date));
                    date = date.AddMonths(1);
                }
                var startDate = DateTimeUtilities.Utc(startYear, startMonth, 1);
                Add(new Paragraph("Summary of Leave") { ClassName = "h2" });
                // The range runs from the first of the start month to the last day of the final
                // month, for example a March start over 3 months gives 1 March to 31 May.
                var events = employee.GetCalendarEvents(startDate, startDate.AddMonths(numberOfMonths).AddDays(-1));
                if (events.Count > 0) {
                    // Day totals print with up to three decimals and take "day" only when exactly
                    // one, so 0.5 prints "0.5 days".
                    Add(new Table(new TableColumn(0.02), new TableColumn(0.29), new TableColumn(0.69), events.Select(e => new TableRow(new TableCell("\u00A0") { ClassName = "key_l" }.WithStyles($"background-color:{GetColor(e.Type)}"), new TableCell(e.TypeDescription) { ClassName = "key_v" }.WithStyles("font-weight:bold"), new TableCell(new Inline(e.DateDescription), new Inline($"\u00A0– {e.TotalDays:#,0.###} day{(e.TotalDays == decimal.One ? string.Empty : "s")}") { ClassName = "light" }) { ClassName = "key_v" }))));
                } else {
                    Add(new Paragraph($"{employee.FullName} has no leave within the calendar date range."));
                }
                var notes = employee.GetCalendarNotes(startDate, startDate.AddMonths(numberOfMonths).AddDays(-1));
                if (notes.Count > 0) {
                    Add(new Paragraph("Summary of Notes") { ClassName = "h2" });
                    Add(new Table(new TableColumn(0.02), new TableColumn(0.29), new TableColumn(0.69), notes.Select(e => new TableRow(new TableCell("\u00A0") { ClassName = "key_l" }.WithStyles($"background-color:#b4b5b6"), new TableCell(e.Key.ToString("dddd, d MMMM yyyy")) { ClassName = "key_v" }.WithStyles("font-weight:bold"), new TableCell(e.Value) { ClassName = "key_v" }))));
                }
            }
            // Runs once after all sections are built, so every ClassName used above resolves to
            // these styles.
            DocumentUtilities.WithDefaultClasses(this).SetClasses(new Class<Paragraph>("h2", "margin:15 0 10 0;font-size:20;keep-with-next:true;"), new Class<Paragraph>("h3", "margin:4 0 4 0;font-size:15;font-weight:normal;text-align:center;keep-with-next:true"), new Class<TableCell>("th", "padding:3 0 2 0;font-style:italic;text-align:center;", false), new Class<TableCell>("td", "border-width:1;border-thickness:1 0 0 0;border-color:#ffffff;", false), new Class<BlockContainer>("day", "margin:0;padding:3 0;", false), new Class<Paragraph>("day_p", "margin:0;text-align:center;font-size:11;line-height:12;", false), new Class<TableCell>("key_l", "border-width:1;border-thickness:2 0 2 0;border-color:#ffffff;", false), new Class<TableCell>("key_v", "line-height:16;padding:0 0 0 6", false), new Class<Inline>("light", "foreground:#7f7f7f", false));
        }
        /// <summary>
        /// Builds a seven-column grid for one month with leading and trailing blank cells so the
        /// grid fills whole rows.
        /// </summary>
        private Table GetMonthTable(Employee employee, DateTime monthStartDate) {
            var table = new Table(new TableColumn(1.0/7), new TableColumn(1.0/7), new TableColumn(1.0/7), new TableColumn(1.0/7), new TableColumn(1.0/7), new TableColumn(1.0/7), new TableColumn(1.0/7));
            table.AddHeader(new TableRow("Mo", "Tu", "We", "Th", "Fr", "Sa", "Su") { CellClassName = "th" });
            TableRow row = null;
            var cellCount = 0;
            // The cell count equals the start day's week index plus the days in the month, rounded
            // to a multiple of 7. With index 2 and 31 days, i runs from -1 to 35 - 2 = 33, giving
            // 35 cells in five rows, the first two blank.
            for (var i = monthStartDate.Day - monthStartDate.GetDayIndexOfWeek(); i <= (monthStartDate.GetDayIndexOfWeek() + DateTime.DaysInMonth(monthStartDate.Year, monthStartDate.Month)).RoundUpToMultipleOf(7) - monthStartDate.GetDayIndexOfWeek(); i++) {
                var date = monthStartDate.AddDays(i - 1);
                // A new row starts every seventh cell.
                if (cellCount++ % 7 == 0 || row == null) {
                    row = new TableRow();
                    table.Add(row);
                }
                var cell = new TableCell { ClassName = "td" };
                // Cells before the first or after the last day of the month get only a
                // non-breaking space.
                if (date < monthStartDate || date >= monthStartDate.AddMonths(1)) {
                    cell.Add("\u00A0");
                    row.Add(cell);
                    continue;
                }
                // Null when the employee has no record for the date, in which case only the day
                // number and working-day styling apply.
                var day = employee.Days.FirstOrDefault(e => e.Date == date);
                var dayContainer = new BlockContainer { ClassName = "day" };
                cell.Add(dayContainer);
                {
                    var dayNumber = new Paragraph(date.Day.ToString()) { ClassName = "day_p" };
                    // An underlined day number marks a day with notes.
                    if (day != null && !string.IsNullOrEmpty(day.Notes)) {
                        dayNumber.Styles[Style.TextDecorations] = "underline";
                    }
                    dayContainer.Add(dayNumber);

                    if (employee.IsWorkingDay(date, false, true)) {
                        dayContainer.Styles[Style.FontWeight] = "bold";
                    }
                    else {
                        dayContainer.Styles[Style.Foreground] = "#af000000";
                    }

                    // Leave types are tested in order and only the first match sets the
                    // background; a NumberOfDays below 1 uses the tinted part-day colour, except
                    // parenting leave, which always uses the full colour.
                    if (day != null) {
                        if (day.IsHolidayLeave) {
                            dayContainer.Styles[Style.Background] = day.NumberOfDays < 1 ? GetPartColor(_annualLeaveHexColor) : _annualLeaveHexColor;
                        }
                        else if (day.IsUnpaidLeave) {
                            dayContainer.Styles[Style.Background] = day.NumberOfDays < 1 ? GetPartColor(_unpaidLeaveHexColor) : _unpaidLeaveHexColor;
                        }
                        else if (day.IsAbsent) {
                            dayContainer.Styles[Style.Background] = day.NumberOfDays < 1 ? GetPartColor(_absenceHexColor) : _absenceHexColor;
                        }
                        else if (day.IsStrike) {
                            dayContainer.Styles[Style.Background] = day.NumberOfDays < 1 ? GetPartColor(_onStrikeHexColor) : _onStrikeHexColor;
                        }
                        else if (day.IsParentingLeave) {
                            dayContainer.Styles[Style.Background] = _parentingLeaveHexColor;
                        }
                        
                        // Sickness is marked with a border rather than a background, so it can
                        // show alongside a leave colour.
                        if (day.IsSick) {
                            // At the first and last day of the month the neighbour is treated as
                            // absent, so a sick run is closed off at the month edge.
                            var prevDay = date.Day == 1 ? null : employee.Days.FirstOrDefault(e => e.Date == date.AddDays(-1));
                            var nextDay = date.Day == DateTime.DaysInMonth(date.Year, date.Month) ? null : employee.Days.FirstOrDefault(e => e.Date == date.AddDays(1));
                            dayContainer.Styles[Style.BorderBrush] = _sickLeaveHexColor;
                            // A side facing a sick neighbour gets width 0, so consecutive sick
                            // days merge into one outlined block.
                            dayContainer.Styles[Style.BorderThickness] = $"2 {(nextDay != null && nextDay.IsSick ? "0" : "2")} 2 {(prevDay != null && prevDay.IsSick ? "0" : "2")}";
                            dayContainer.Styles[Style.BorderThickness] = "1 0 0 0";
                        }
                    }
                }
                row.Add(cell);
            }

            return table;
        }
        /// <summary>
        /// The three parental leave types share one colour; any unlisted type falls back to the
        /// same grey used for the notes key.
        /// </summary>
        private string GetColor(CalendarEventType type) {
            if (type == CalendarEventType.AnnualLeave) {
                return _annualLeaveHexColor;
            }
            if (type == CalendarEventType.UnpaidLeave) {
                return _unpaidLeaveHexColor;
            }
            if (type == CalendarEventType.Absence) {
                return _absenceHexColor;
            }
            if (type == CalendarEventType.Strike) {
                return _onStrikeHexColor;
            }
            if (type == CalendarEventType.SickLeave) {
                return _sickLeaveHexColor;
            }
            if (type == CalendarEventType.MaternityLeave || type == CalendarEventType.PaternityLeave || type == CalendarEventType.AdoptionLeave) {
                return _parentingLeaveHexColor;
            }
            return "#b4b5b6";
        }
        private static string GetPartColor(string hex) {
            // Inserts "7f" after the '#', so "#112233" becomes "#7f112233".
            return $"#7f{hex.Substring(1)}";
        }
    }
}
