namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One error of the gateway's latest answer to a submission (GatewaySubmission.GetLatestErrors):
    /// the GovTalk or business error number and its text.
    /// </summary>
    public class GatewayError
    {
        public GatewayError(string number, string text)
        {
            Number = number;
            Text = text;
        }

        public string Number { get; private set; }

        public string Text { get; private set; }
    }
}
