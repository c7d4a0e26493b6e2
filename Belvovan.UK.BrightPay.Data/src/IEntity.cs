using System.Data.Entity;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An entity of the data file, with its Entity Framework tracking state.
    /// </summary>
    public interface IEntity
    {
        EntityState EntityState { get; }
    }
}
