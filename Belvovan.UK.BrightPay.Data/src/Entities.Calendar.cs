using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Entities
    {
        public ObjectSet<EmployerCalendarNote> EmployerCalendarNotes => _employerCalendarNotes ?? (_employerCalendarNotes = CreateObjectSet<EmployerCalendarNote>("EmployerCalendarNotes"));
        private ObjectSet<EmployerCalendarNote> _employerCalendarNotes;

        public ObjectSet<HolidayFund> HolidayFunds => _holidayFunds ?? (_holidayFunds = CreateObjectSet<HolidayFund>("HolidayFunds"));
        private ObjectSet<HolidayFund> _holidayFunds;
    }
}
