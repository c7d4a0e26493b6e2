/*
 * Two enums: DataType gives the kind of value a report column holds, and
 * PayslipSelectionListFilterType names the employee attributes a payslip selection list can be
 * filtered on.
 */
namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public enum DataType
    {
        Currency,
        DateTime,
        Decimal,
        IdReference,
        Int32,
        MultiIdReference,
        String
    }
}

namespace Belvovan.UK.BrightPay.Controls
{
    public enum PayslipSelectionListFilterType
    {
        Country,
        Department,
        Directorship,
        Gender,
        PeriodType,
        PaymentMethod,
        PensionScheme,
        MaritalStatus,
        NameInitial,
        SurnameInitial,
    }
}
