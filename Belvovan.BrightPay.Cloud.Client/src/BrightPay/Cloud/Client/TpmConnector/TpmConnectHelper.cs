/*
 * Shows a modal error dialog for a failed cloud call. It uses the output's own message when there
 * is one, and otherwise picks text from the result code. The text then gets a closing period if
 * needed and a request to contact support.
 */
using System;
using Belvovan.BrightPay.Cloud.Client.Models;
using System.Windows.Forms;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class TpmConnectHelper
    {
        public static void ShowErrorMessage(BaseOutput output)
        {
            String displayMessage = string.Empty;
            // A message made only of whitespace counts as empty, so the result-code text is used
            // instead.
            if (!string.IsNullOrWhiteSpace(output.Message))
            {
                displayMessage = output.Message;
            }
            else
            {
                switch (output.Result)
                {
                    case CloudResult.Maintenance:
                        displayMessage = "The cloud service is currently undergoing maintenance. Please try again later.";
                        break;
                    case CloudResult.ConnectionError:
                        displayMessage = "Unable to connect to the cloud service. Check your network connection and try again.";
                        break;
                    case CloudResult.NotAuthorized:
                        displayMessage = "You are not authorised to connect to the specified payroll.";
                        break;
                    default:
                        displayMessage = "There was an error connecting the the cloud service.";
                        break;
                }
            }

            // For example, "Timed out" becomes "Timed out." before the support line is added. Text
            // that already ends in a period is left unchanged.
            if (!displayMessage.EndsWith("."))
                displayMessage += ".";

            displayMessage = string.Format("{0}\n\nPlease contact support if the problem persists.", displayMessage);
            MessageBox.Show(displayMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
}
