using System.Windows;
using System.Windows.Documents;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Shows the description of a predefined section (HTML, as the sections definition holds it).
    /// </summary>
    internal partial class HandbookSectionDescriptionDialog
    {
        public string SectionTitle { get; set; }

        public string SectionDescriptionHtml { get; set; }

        public HandbookSectionDescriptionDialog()
        {
            InitializeComponent();
            Loaded += (s, a) => DescriptionViewer.Document = SectionDescriptionHtml == null ? new FlowDocument() : (FlowDocument) System.Windows.Markup.XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(SectionDescriptionHtml, true));
        }
    }
}
