/*
 * Displays HTML release notes: the HTML is converted to XAML and parsed into a FlowDocument for
 * the rich text box on first load or on Refresh, and the button closes the dialog with a false
 * result.
 */
using System.Windows;
using Belvovan.Windows.Documents;
using System.Windows.Markup;
namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// Interaction logic for ReleaseNotesDialog.xaml
    /// </summary>
    public partial class ReleaseNotesDialog : Window
    {
        public string ReleaseNotesHtml { get; set; }

        public ReleaseNotesDialog(string releaseNotesHtml)
        {
            ReleaseNotesHtml = releaseNotesHtml;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes later Loaded events skip the rebuild.
            Loaded -= Window_Loaded;
            this.Refresh();
        }

        public void Refresh()
        {
            // Throws InvalidCastException if the parsed root is not a FlowDocument.
            ReleaseNotesRichTextBox.Document = (System.Windows.Documents.FlowDocument)XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(ReleaseNotesHtml, true));
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
    }
}
