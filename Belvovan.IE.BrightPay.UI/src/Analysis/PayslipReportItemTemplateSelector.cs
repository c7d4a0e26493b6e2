/*
 * Chooses a row template by record type, returning the section title, data record or general
 * record template that the report control assigned. The checks run in that order, so the first
 * matching type wins, and null or unmatched items get no template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    class PayslipReportItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ReportSectionTitleRecordDataTemplate { get; set; }
        public DataTemplate ReportDataRecordDataTemplate { get; set; }
        public DataTemplate ReportRecordDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            if (item is not null)
            {
                if (item is ReportSectionTitleRecord) return ReportSectionTitleRecordDataTemplate;
                if (item is ReportDataRecord) return ReportDataRecordDataTemplate;
                if (item is ReportRecord) return ReportRecordDataTemplate;
            }

            return null;
        }
    }
}
