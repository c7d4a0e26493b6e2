/*
 * Lists the possible results of an average weekly earnings calculation. Each result has a
 * user-facing message in a Description attribute. None has a null description, so it carries no
 * message. The other members cover an unsupported pay schedule, no payment records, and fewer or
 * more earning dates than expected.
 */
using System.ComponentModel;

namespace Belvovan.UK.Workings {
    public enum AverageWeeklyEarningsWarning {
        [Description(null)]
        None,
        [Description("In the calculation of average weekly earnings, an unsupported payment schedule was detected. You may need to calculate the average weekly earnings manually.")]
        UnsupportedPeriodType,
        [Description("No payment records could be found for the calculation of average weekly earnings. If historical payment data is not available to BrightPay, you may need to calculate the average weekly earnings manually.")]
        NoEarnings,
        [Description("In the calculation of average weekly earnings, there were fewer dates with earnings than expected. You may need to calculate the average weekly earnings manually.")]
        FewerEarningsThanExpected,
        [Description("In the calculation of average weekly earnings, there were more dates with earnings than expected. You may need to calculate the average weekly earnings manually.")]
        MoreEarningsThanExpected,
    }
}
