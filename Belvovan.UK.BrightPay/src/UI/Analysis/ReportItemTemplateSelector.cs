using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// Picks a report row's template by record type; the more specific types are tested before
    /// ReportRecord. ReportControl sets the templates for the report's columns.
    /// </summary>
    public class ReportItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ReportSectionTitleRecordDataTemplate { get; set; }

        public DataTemplate ReportDataRecordDataTemplate { get; set; }

        public DataTemplate ReportRecordDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ReportSectionTitleRecord) return ReportSectionTitleRecordDataTemplate;
            if (item is ReportDataRecord) return ReportDataRecordDataTemplate;
            if (item is ReportRecord) return ReportRecordDataTemplate;

            // Unknown or null items are left to default templating.
            return null;
        }
    }
}
