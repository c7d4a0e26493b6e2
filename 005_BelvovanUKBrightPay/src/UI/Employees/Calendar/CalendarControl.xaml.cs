using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// The day styles of the employee calendar: a border style for each kind of leave (whole and
    /// part day) and a text style for working, non-working, public holiday and SSP days, with or
    /// without notes. The calendar converters pick from them.
    /// </summary>
    public partial class CalendarControl : System.Windows.Controls.UserControl
    {
        public CalendarControl()
        {
            InitializeComponent();
        }

        public Style DayBorderStyle => (Style) Resources["DayBorderStyle"];
        public Style DayAnnualLeaveBorderStyle => (Style) Resources["DayAnnualLeaveBorderStyle"];
        public Style DayUnpaidLeaveBorderStyle => (Style) Resources["DayUnpaidLeaveBorderStyle"];
        public Style DayAbsenceBorderStyle => (Style) Resources["DayAbsenceBorderStyle"];
        public Style DayStrikeBorderStyle => (Style) Resources["DayStrikeBorderStyle"];
        public Style DayUserDefinedLeave1BorderStyle => (Style) Resources["DayUserDefinedLeave1BorderStyle"];
        public Style DayUserDefinedLeave2BorderStyle => (Style) Resources["DayUserDefinedLeave2BorderStyle"];
        public Style DayUserDefinedLeave3BorderStyle => (Style) Resources["DayUserDefinedLeave3BorderStyle"];
        public Style DayUserDefinedLeave4BorderStyle => (Style) Resources["DayUserDefinedLeave4BorderStyle"];
        public Style DayUserDefinedLeave5BorderStyle => (Style) Resources["DayUserDefinedLeave5BorderStyle"];
        public Style DayUserDefinedLeave6BorderStyle => (Style) Resources["DayUserDefinedLeave6BorderStyle"];
        public Style DayUserDefinedLeave7BorderStyle => (Style) Resources["DayUserDefinedLeave7BorderStyle"];
        public Style DayUserDefinedLeave8BorderStyle => (Style) Resources["DayUserDefinedLeave8BorderStyle"];
        public Style DayUserDefinedLeave9BorderStyle => (Style) Resources["DayUserDefinedLeave9BorderStyle"];
        public Style PartDayAnnualLeaveBorderStyle => (Style) Resources["PartDayAnnualLeaveBorderStyle"];
        public Style PartDayUnpaidLeaveBorderStyle => (Style) Resources["PartDayUnpaidLeaveBorderStyle"];
        public Style PartDayAbsenceBorderStyle => (Style) Resources["PartDayAbsenceBorderStyle"];
        public Style PartDayStrikeBorderStyle => (Style) Resources["PartDayStrikeBorderStyle"];
        public Style PartDayUserDefinedLeave1BorderStyle => (Style) Resources["PartDayUserDefinedLeave1BorderStyle"];
        public Style PartDayUserDefinedLeave2BorderStyle => (Style) Resources["PartDayUserDefinedLeave2BorderStyle"];
        public Style PartDayUserDefinedLeave3BorderStyle => (Style) Resources["PartDayUserDefinedLeave3BorderStyle"];
        public Style PartDayUserDefinedLeave4BorderStyle => (Style) Resources["PartDayUserDefinedLeave4BorderStyle"];
        public Style PartDayUserDefinedLeave5BorderStyle => (Style) Resources["PartDayUserDefinedLeave5BorderStyle"];
        public Style PartDayUserDefinedLeave6BorderStyle => (Style) Resources["PartDayUserDefinedLeave6BorderStyle"];
        public Style PartDayUserDefinedLeave7BorderStyle => (Style) Resources["PartDayUserDefinedLeave7BorderStyle"];
        public Style PartDayUserDefinedLeave8BorderStyle => (Style) Resources["PartDayUserDefinedLeave8BorderStyle"];
        public Style PartDayUserDefinedLeave9BorderStyle => (Style) Resources["PartDayUserDefinedLeave9BorderStyle"];
        public Style DayParentalLeaveBorderStyle => (Style) Resources["DayParentalLeaveBorderStyle"];
        public Style DaySmpKeepInTouchDayBorderStyle => (Style) Resources["DaySmpKeepInTouchDayBorderStyle"];
        public Style WorkingDayTextBlockStyle => (Style) Resources["WorkingDayTextBlockStyle"];
        public Style WorkingDayWithNotesTextBlockStyle => (Style) Resources["WorkingDayWithNotesTextBlockStyle"];
        public Style NonWorkingDayTextBlockStyle => (Style) Resources["NonWorkingDayTextBlockStyle"];
        public Style NonWorkingDayWithNotesTextBlockStyle => (Style) Resources["NonWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidayWorkingDayTextBlockStyle => (Style) Resources["PublicHolidayWorkingDayTextBlockStyle"];
        public Style PublicHolidayWorkingDayWithNotesTextBlockStyle => (Style) Resources["PublicHolidayWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidayNonWorkingDayTextBlockStyle => (Style) Resources["PublicHolidayNonWorkingDayTextBlockStyle"];
        public Style PublicHolidayNonWorkingDayWithNotesTextBlockStyle => (Style) Resources["PublicHolidayNonWorkingDayWithNotesTextBlockStyle"];
        public Style SspWorkingDayTextBlockStyle => (Style) Resources["SspWorkingDayTextBlockStyle"];
        public Style SspWorkingDayWithNotesTextBlockStyle => (Style) Resources["SspWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidaySspWorkingDayTextBlockStyle => (Style) Resources["PublicHolidaySspWorkingDayTextBlockStyle"];
    }
}
