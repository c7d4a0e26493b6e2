using System.Windows;
using Belvovan.Utilities.Documents;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Asks how a PDF is to be exported: opened afterwards or not, and protected by a password or
    /// not. The password box starts with the document's default password.
    /// </summary>
    public partial class ExportPdfDialog : Window
    {
        public static readonly DependencyProperty IsAutoOpenProperty = DependencyProperty.Register(nameof(IsAutoOpen), typeof(bool), typeof(ExportPdfDialog), new PropertyMetadata(true));
        public static readonly DependencyProperty IsPasswordRequiredProperty = DependencyProperty.Register(nameof(IsPasswordRequired), typeof(bool), typeof(ExportPdfDialog), null);

        public bool IsAutoOpen
        {
            get => (bool)GetValue(IsAutoOpenProperty);
            set => SetValue(IsAutoOpenProperty, value);
        }

        public bool IsPasswordRequired
        {
            get => (bool)GetValue(IsPasswordRequiredProperty);
            set => SetValue(IsPasswordRequiredProperty, value);
        }

        public string Password { get; private set; }

        public ExportPdfDialog()
        {
            InitializeComponent();
        }

        public ExportPdfDialog(DocumentInfo documentInfo) : this()
        {
            if (documentInfo != null && !string.IsNullOrEmpty(documentInfo.DefaultPassword))
                _passwordBox.Password = documentInfo.DefaultPassword;
        }

        private void ExportButton_Click(object sender, RoutedEventArgs args)
        {
            if (IsPasswordRequired && string.IsNullOrEmpty(_passwordBox.Password))
            {
                new MessageDialog { Title = Title, Message = "A password has not been entered.", Owner = this }.ShowDialog();
                return;
            }
            Password = IsPasswordRequired ? _passwordBox.Password : null;
            DialogResult = true;
        }
    }
}
