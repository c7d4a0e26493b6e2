
/*
 * Places a report column in a layout with a width and optional result-ordering settings;
 * GetReportColumn returns the column itself.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
{
    public interface IReportColumnAssociation : IEntity
    {
        double Width
        {
            get;
            set;
        }

        int? ResultsOrderPriority
        {
            get;
            set;
        }

        bool IsReverseResultsOrder
        {
            get;
            set;
        }
        
        IReportColumn GetReportColumn();
    }
}
