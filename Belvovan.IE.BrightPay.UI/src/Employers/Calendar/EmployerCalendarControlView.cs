namespace Belvovan.IE.BrightPay.UI.Employers.Calendar;

/// <summary>
/// Three view values; Year is listed first and so is the default.
/// </summary>
public enum EmployerCalendarControlView
{
    Year,
    Month,
    Week,
}
