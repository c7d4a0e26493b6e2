/*
 * An entity with one settable hourly rate in decimal.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithHourlyRate : IEntity
    {
        decimal HourlyRate { get; set; }
    }
}
