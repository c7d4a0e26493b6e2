/*
 * Lets the user edit the API user ID and password of the AE account bound as DataContext, then
 * saves them through Entities. On load, the user-ID validation message is built from the account's
 * name and alias. Each password box is filled from the account and only then starts copying edits
 * back to it. OK refuses an empty password with a message box, otherwise saves and closes with
 * true.
 */
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows.Validation;
using DP = Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for AeAccountCredentialsDialog.xaml
    /// </summary>
    public partial class AeAccountCredentialsDialog : Controls.Window
    {
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(string), typeof(AeAccountCredentialsDialog));

        public static readonly DependencyProperty AdditionalInformationProperty =
            DependencyProperty.Register(nameof(AdditionalInformation), typeof(string), typeof(AeAccountCredentialsDialog), null);

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string AdditionalInformation
        {
            get { return (string)GetValue(AdditionalInformationProperty); }
            set { SetValue(AdditionalInformationProperty, value); }
        }

        /// <summary>
        /// Casts DataContext on each read, so a DataContext of any other type throws here, while a
        /// null DataContext yields null.
        /// </summary>
        private DP::AeAccount Account => (DP::AeAccount)DataContext;

        public AeAccountCredentialsDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribes first, so the message is built only once even if Loaded fires again.
            Loaded -= Window_Loaded;

            _apiUserIdValidationRule.Message = $"Please enter your {Account.Name} {Account.ApiUserIdAlias}.";
        }

        private void PasswordBox_Loaded(object sender, RoutedEventArgs args)
        {
            var pB = sender as PasswordBox;
            if (pB != null)
            {
                // One-shot as well, so reloading the box does not overwrite what the user has
                // typed.
                pB.Loaded -= PasswordBox_Loaded;
                pB.Password = Account.ApiPassword;

                // Attached after the initial Password assignment, so filling the box does not
                // trigger a write back to the account.
                pB.PasswordChanged += PasswordBox_PasswordChanged;
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs args)
        {
            if (Account == null) return;

            Account.ApiPassword = ((PasswordBox)sender).Password;
        }

        private void OK_Click(object sender, RoutedEventArgs args)
        {
            // Returns early when validation fails, leaving the dialog open.
            if (!this.Validate(false)) return;

            if (string.IsNullOrEmpty(_passwordBox.Password))
            {
                var msg = new Belvovan.Windows.MessageDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = $"Please enter your {Account.Name} {Account.ApiPasswordAlias}.",
                    Owner = this
                };
                msg.ShowDialog();
            }
            else
            {
                // Runs only when the password box is non-empty.
                Entities.SaveChanges();

                DialogResult = true;
                Close();
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs args)
        {
            // Closes without calling SaveChanges.
            DialogResult = false;
            Close();
        }
    }
}
