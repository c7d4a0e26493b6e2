/*
 * Employee attributes that can be chosen as a filter, numbered 0 to 8 in declaration order.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum EmployeeFilter
    {
        Department,
        Directorship,
        EmploymentDate,
        Gender,
        PeriodType,
        PaymentMethod,
        PensionScheme,
        NameInitial,
        SurnameInitial
    }
}
