/*
 * Shows release notes supplied as HTML in a rich text box. The constructor stores the HTML, and
 * the first Loaded event converts it to XAML and parses it into the displayed FlowDocument. The
 * button closes the dialog with a false result.
 */
using System.Windows;
using System.Windows.Markup;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
  /// <summary>
  /// Interaction logic for ReleaseNotesDialog.xaml
  /// </summary>
  public partial class ReleaseNotesDialog : Window
  {
    public string ReleaseNotesHtml { get; set; }

    public ReleaseNotesDialog( string releaseNotesHtml )
    {
      ReleaseNotesHtml = releaseNotesHtml;
      lock (Locks.LoadComponentLock)
        InitializeComponent();
    }

    void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Unsubscribing first means the conversion runs only once, even if Loaded is raised again.
      Loaded -= Window_Loaded;
      Refresh();
    }


    public void Refresh()
    {
      ReleaseNotesRichTextBox.Document = (System.Windows.Documents.FlowDocument) XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(ReleaseNotesHtml, true));
    }


    void Button_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = false;
      Close();
    }
  }
}
