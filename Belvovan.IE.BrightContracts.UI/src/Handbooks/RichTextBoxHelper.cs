using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// This helper enables two-way data binding on a rich text box.
    /// Implementation of the class is described on the following link
    /// <see cref="http://msdn.microsoft.com/en-us/magazine/dd419663.aspx"/>
    /// </summary>
    public class RichTextBoxHelper : DependencyObject
    {
        #region Private Fields

        // True while an edit is being written back into the attached property
        private static bool _isWritingBack;

        // Implements the <c cref="PropertyChangedCallback"></c> delegate
        private static readonly PropertyChangedCallback PropertyChangedCallback = delegate(DependencyObject obj,DependencyPropertyChangedEventArgs e)
            {
                if (_isWritingBack)
                {
                    return;
                }
                // DocumentXamlProperty DependencyProperty registered below
                var richTextBox = (RichTextBox)obj;
                // Every change to DocumentXaml other than the write-back below runs this callback,
                // and each run builds a new FlowDocument. A null or empty value leaves it empty.
                var documentXaml = GetDocumentXaml(richTextBox);
                var flowDocument = new FlowDocument();
                var range = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                if (!string.IsNullOrEmpty(documentXaml))
                {
                    range.Load(new MemoryStream(Encoding.UTF8.GetBytes(documentXaml)), DataFormats.Xaml);
                }
                richTextBox.Document = flowDocument;

                // Pushes each edit back into the attached property so a two-way binding receives
                // it.
                range.Changed += (sender, args) =>
                {
                    // Handlers from earlier runs stay subscribed to their own ranges. This check
                    // stops a handler whose document has been replaced from writing its stale text
                    // back.
                    if (richTextBox.Document == flowDocument)
                    {
                        var stream = new MemoryStream();
                        range.Save(stream, DataFormats.Xaml);
                        // The change callback skips this set, so the document being edited stays.
                        _isWritingBack = true;
                        try
                        {
                            SetDocumentXaml(richTextBox, Encoding.UTF8.GetString(stream.ToArray()));
                        }
                        finally
                        {
                            _isWritingBack = false;
                        }
                    }
                };
            };

        #endregion

        /// <summary>
        /// DependencyProperty for the RichTextBoxHelper
        /// </summary>
        public static readonly DependencyProperty DocumentXamlProperty = DependencyProperty.RegisterAttached(
            "DocumentXaml", typeof(string), typeof(RichTextBoxHelper),
            new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = PropertyChangedCallback
            });

        /// <summary>
        /// Returns the DocumentXaml string attached property
        /// </summary>
        /// <param name="obj">The RichTextBoxHelper</param>
        /// <returns>The DocumentXaml property</returns>
        public static string GetDocumentXaml(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentXamlProperty);
        }

        /// <summary>
        /// Sets the DocumentXaml string attached property
        /// </summary>
        /// <param name="obj">The RichTextBoxHelper</param>
        /// <param name="value">The new DocumentXaml property</param>
        public static void SetDocumentXaml(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentXamlProperty, value);
        }
    }
}
