/*
 * Edits the KashFlow username and password for a nominal ledger mapping. Binding BoundDataContext
 * to the DataContext makes its callback set Mapping whenever the DataContext changes. The Mapping
 * setter then loads the stored credentials from the mapping's credentials client into UserName and
 * the password box. ValidateSettings checks the password, and SaveSettings writes both values back
 * through a new credentials client.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.KashFlow;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.KashFlow
{
    /// <summary>
    /// Interaction logic for KashFlowJournalSettingsControl.xaml
    /// </summary>
    public partial class KashFlowJournalSettingsControl : UserControl
    {
        protected NominalLedgerMapping Mapping
        {
            get { return _mapping; }
            // The username goes into the bindable UserName property, while the password is written
            // straight into the named password box. If the mapping yields no KashFlow client, both
            // fields keep their earlier values.
            set
            {
                _mapping = value;
                if (_mapping != null)
                {
                    KashFlowCredentialsAuthClient client = _mapping.CreateCredentialsAuthClient() as KashFlowCredentialsAuthClient;
                    if (client != null)
                    {
                        UserName = client.UserName;
                        _passwordBox.Password = client.Password;
                    }
                }
            }
        }
        private NominalLedgerMapping _mapping;

        public static readonly DependencyProperty UserNameProperty = DependencyProperty.Register(
            "UserName", typeof(string), typeof(KashFlowJournalSettingsControl));
        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            set { SetValue(UserNameProperty, value); }
        }

        public static readonly DependencyProperty BoundDataContextProperty = DependencyProperty.Register(
            "BoundDataContext", typeof(object), typeof(KashFlowJournalSettingsControl), new PropertyMetadata(null, OnBoundDataContextChanged));
        private static void OnBoundDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            KashFlowJournalSettingsControl element = d as KashFlowJournalSettingsControl;
            if (element != null)
            {
                element.Mapping = e.NewValue as NominalLedgerMapping;
            }
        }

        public KashFlowJournalSettingsControl()
        {
            InitializeComponent();

            // Bind to DataContext for any type
            SetBinding(BoundDataContextProperty, new Binding());
        }

        /// <summary>
        /// Only the password is checked, so an empty UserName still passes.
        /// </summary>
        public bool ValidateSettings(out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(_passwordBox?.Password))
            {
                message = "Please enter a valid password";
                return false;
            }
            return true;
        }

        public void SaveSettings()
        {
            // Saves through any CredentialsAuthClient, not only a KashFlow one; nothing is saved
            // when there is no mapping or no client.
            CredentialsAuthClient client = Mapping?.CreateCredentialsAuthClient();
            if (client != null) { client.SaveCredentials(UserName, _passwordBox.Password); }
        }
    }
}
