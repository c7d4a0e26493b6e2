/*
 * Describes a report column as an entity with a numeric id, display name and data type.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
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
