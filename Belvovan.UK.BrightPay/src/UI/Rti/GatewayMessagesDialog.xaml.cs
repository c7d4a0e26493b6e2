namespace Belvovan.UK.BrightPay.UI.Rti
{
    /// <summary>
    /// Lists the messages exchanged with the gateway for the submission in the DataContext, and
    /// shows the XML of the one selected.
    /// </summary>
    public partial class GatewayMessagesDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public GatewayMessagesDialog()
        {
            InitializeComponent();
        }
    }
}
