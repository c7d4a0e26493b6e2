/*
 * Describes how a column sits in a report: its width, optional sort priority and direction, and
 * the column it refers to.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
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
