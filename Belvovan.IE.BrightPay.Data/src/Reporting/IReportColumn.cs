

/*
 * Describes a report column as an entity with a numeric identifier, a display name and a DataType.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
{
    public interface IReportColumn : IEntity
    {
        long Id
        {
            get;
            set;
        }

        string FriendlyName
        {
            get;
            set;
        }

        DataType DataType
        {
            get;
            set;
        }
    }
}
