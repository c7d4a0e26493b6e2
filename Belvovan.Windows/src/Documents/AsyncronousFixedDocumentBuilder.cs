using Belvovan.Utilities;

namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// A document built one page per call, so a viewer can show progress while it loads (see
    /// FixedDocumentViewerWindow). AddNextPage adds a page and returns whether more follow.
    /// </summary>
    public abstract class AsyncronousFixedDocumentBuilder : FixedDocumentBuilder
    {
        /// <summary>
        /// The number of pages expected, set by the subclass before loading starts.
        /// </summary>
        public int ProjectedNumberOfPages { get; protected set; }

        protected AsyncronousFixedDocumentBuilder(MeasurementUnit unit) : base(unit)
        {
        }

        public abstract bool AddNextPage();
    }
}
