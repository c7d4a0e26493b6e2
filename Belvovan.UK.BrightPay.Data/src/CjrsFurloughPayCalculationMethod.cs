using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// How an employee's furlough pay is read from a payslip for a coronavirus job retention
    /// scheme (CJRS) claim. Order sorts the methods in the claim window's list: additions ("10"),
    /// percentages of gross pay ("20"), percentages of basic pay ("30"), each kind followed by its
    /// proxy entry.
    /// </summary>
    public abstract class CjrsFurloughPayCalculationMethod
    {
        protected CjrsFurloughPayCalculationMethod(string description, string order)
        {
            Description = description;
            Order = order;
        }

        public string Description { get; }

        public string Order { get; }

        /// <summary>
        /// False for the list's separators.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// The furlough pay the payslip holds.
        /// </summary>
        public abstract decimal GetFurloughPay(Payslip payslip);

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// Furlough pay recorded as additions of one description.
    /// </summary>
    public class CjrsFurloughPayAdditionCalculationMethod : CjrsFurloughPayCalculationMethod
    {
        public CjrsFurloughPayAdditionCalculationMethod(string description) : base(description, "10")
        {
        }

        public override decimal GetFurloughPay(Payslip payslip)
        {
            return payslip.Additions.Where(e => e.Description == Description).Sum(e => e.Amount);
        }
    }

    /// <summary>
    /// Furlough pay as a percentage of the payslip's gross pay.
    /// </summary>
    public class CjrsFurloughPayGrossCalculationMethod : CjrsFurloughPayCalculationMethod
    {
        public CjrsFurloughPayGrossCalculationMethod(decimal percentage) : base(percentage.ToString("0.##") + "% of gross pay", "20")
        {
            Percentage = percentage;
        }

        public decimal Percentage { get; }

        public override decimal GetFurloughPay(Payslip payslip)
        {
            return (payslip.GrossPay * Percentage / 100m).RoundToNearestPenny();
        }
    }

    /// <summary>
    /// Furlough pay as a percentage of the payslip's basic pay: its period, hourly and daily
    /// payments.
    /// </summary>
    public class CjrsFurloughPayBasicCalculationMethod : CjrsFurloughPayCalculationMethod
    {
        public CjrsFurloughPayBasicCalculationMethod(decimal percentage) : base(percentage.ToString("0.##") + "% of basic pay", "30")
        {
            Percentage = percentage;
        }

        public decimal Percentage { get; }

        public override decimal GetFurloughPay(Payslip payslip)
        {
            decimal basicPay = payslip.PeriodPayments.Sum(e => e.Amount) + payslip.HourlyPayments.Sum(e => e.Amount) + payslip.DailyPayments.Sum(e => e.Amount);
            return (basicPay * Percentage / 100m).RoundToNearestPenny();
        }
    }

    /// <summary>
    /// An entry of the list that stands for a choice still to be made ("Other addition...") or
    /// separates the kinds; it holds no furlough pay.
    /// </summary>
    public class CjrsFurloughPayProxyCalculationMethod : CjrsFurloughPayCalculationMethod
    {
        public CjrsFurloughPayProxyCalculationMethod(string description, string order) : base(description, order)
        {
        }

        public override decimal GetFurloughPay(Payslip payslip)
        {
            return 0m;
        }
    }
}
