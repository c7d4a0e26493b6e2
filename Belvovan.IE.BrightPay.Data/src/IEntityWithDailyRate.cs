/*
 * An entity with one settable daily rate in decimal.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithDailyRate : IEntity
    {
        decimal DailyRate { get; set; }
    }
}
