/*
 * Sends payroll JSON to a remote expenses web API and checks the signed-in user against it,
 * authenticating each call with a bearer token from a BrightIdAuthenticator. Both calling methods
 * build a new HttpClient on the base address chosen in the constructor, start the request, and
 * block the calling thread until it finishes. They turn the outcome into an output object instead
 * of throwing. Authentication errors, transport errors and non-success statuses all end as Success
 * false with a readable Message. SignOut works on its own, through BrightIdAuthClient rather than
 * the authenticator.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Belvovan.BrightPay.Cloud.Client.BrightId;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.BrightExpenses;

namespace Belvovan.BrightPay.Cloud.Client.BrightExpenses
{
    public class BrightExpensesConnector
    {
        /// <summary>
        /// Root URI for every request, set once in the constructor from the
        /// bright_expenses_base_address app setting or from a built-in default.
        /// </summary>
        private readonly string baseAddress = null;

        public BrightExpensesConnector()
        {
            this.baseAddress = System.Configuration.ConfigurationManager.AppSettings["bright_expenses_base_address"];
            // A missing, empty or whitespace-only setting falls back to the built-in address, so
            // the field is never left null after construction.
            if (string.IsNullOrWhiteSpace(this.baseAddress))
            {
                this.baseAddress = "https://expensesapi.brametro.com";
            }
        }

        /// <summary>
        /// Posts input.Json to the payroll endpoint and reports the result without throwing. Every
        /// exception, including the one a null input causes at the first line, is caught and turned
        /// into Message.
        /// </summary>
        public PostExpensesOutput PostExpenses(PostExpensesInput input)
        {
            PostExpensesOutput output = new PostExpensesOutput() { Success = false };
            string defaultError = "Error sending data to Bright Expenses.";
            try
            {
                // Blank JSON is replaced by the bundled test payload from ClientResources, and
                // this also changes the caller's input object.
                if (string.IsNullOrWhiteSpace(input.Json)) input.Json = ClientResources.ExpenseTestJson;
                using (BrightIdAuthenticator auth = new BrightIdAuthenticator(true))
                {
                    HttpClient httpClient = new HttpClient();
                    // If the authenticator's constructor or AccessToken throws
                    // BrightIdAuthException, the first catch reports it as an authentication
                    // failure rather than as a send error.
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + auth.AccessToken);
                    httpClient.BaseAddress = new Uri(this.baseAddress);
                    HttpContent content = new StringContent(input.Json, Encoding.UTF8, "application/json");
                    Task<HttpResponseMessage> postTask = httpClient.PostAsync("/api/Payroll/AddPayroll", content);

                    // Polls every 100 ms until the task reaches a final state, blocking this
                    // thread instead of awaiting.
                    while (postTask.Status != TaskStatus.RanToCompletion && postTask.Status != TaskStatus.Canceled && postTask.Status != TaskStatus.Faulted)
                    {
                        Thread.Sleep(100);
                    }

                    // For a faulted or canceled task, Result throws an AggregateException, which
                    // the general catch turns into defaultError plus that exception's message.
                    HttpResponseMessage resMsg = postTask.Result;
                    if (resMsg.IsSuccessStatusCode == true)
                    {
                        output.Success = true;
                    }
                    else
                    {
                        output.Success = false;
                        string resData = null;
                        try
                        {
                            // Reading the error body is best-effort: any failure leaves resData
                            // null, so the shorter message format is used.
                            resData = resMsg.Content.ReadAsStringAsync().Result;
                        }
                        catch { }
                        // Example: a 400 with an empty body gives "Error sending data to Bright
                        // Expenses. HTTP BadRequest"; with a body, the status and the body follow
                        // as separate paragraphs.
                        output.Message = string.IsNullOrWhiteSpace(resData) ? string.Format("{0} HTTP {1}", defaultError, resMsg.StatusCode) : string.Format("{0}\n\nHTTP {1}\n\n{2}", defaultError, resMsg.StatusCode, resData);
                    }
                }
            }
            catch (BrightIdAuthException authex)
            {
                output.Success = false;
                output.Message = "Authentication failed.\n\n" + authex.Message;
            }
            catch (Exception nex)
            {
                output.Success = false;
                output.Message = defaultError + "\n\n" + nex.Message;
            }
            return output;
        }

        /// <summary>
        /// Asks the API whether the current token belongs to a valid user. On success it also
        /// returns the authenticator's Email; otherwise only Message is filled, and Success stays
        /// false from initialisation.
        /// </summary>
        public CheckExpensesConnectionOutput CheckExpensesConnection()
        {
            CheckExpensesConnectionOutput output = new CheckExpensesConnectionOutput { Success = false };
            try
            {
                // Constructed with false here but with true in PostExpenses; what the flag does is
                // decided inside BrightIdAuthenticator.
                using (BrightIdAuthenticator auth = new BrightIdAuthenticator(false))
                {
                    HttpClient httpClient = new HttpClient();
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + auth.AccessToken);
                    httpClient.BaseAddress = new Uri(this.baseAddress);
                    Task<HttpResponseMessage> postTask = httpClient.GetAsync("/api/UserManagement/IsValidUser");
                    while (postTask.Status != TaskStatus.RanToCompletion && postTask.Status != TaskStatus.Canceled && postTask.Status != TaskStatus.Faulted)
                    {
                        Thread.Sleep(100);
                    }

                    HttpResponseMessage resMsg = postTask.Result;
                    if (resMsg.IsSuccessStatusCode == true)
                    {
                        output.Success = true;
                        output.Email = auth.Email;
                    }
                    else
                    {
                        string resMessage = null;
                        try
                        {
                            resMessage = resMsg.Content.ReadAsStringAsync().Result;
                        }
                        catch { }
                        // Same shape as the PostExpenses error text but without the leading
                        // default sentence, e.g. "HTTP Unauthorized" when the body is empty.
                        output.Message = string.IsNullOrWhiteSpace(resMessage) ? string.Format("HTTP {0}", resMsg.StatusCode) : string.Format("HTTP {0}\n\n{1}", resMsg.StatusCode, resMessage);
                    }
                }
            }
            catch (BrightIdAuthException authex)
            {
                // Unlike PostExpenses, exception messages are passed through here without a
                // prefix.
                output.Message = authex.Message;
            }
            catch (Exception nex)
            {
                output.Message = nex.Message;
            }
            return output;
        }

        /// <summary>
        /// Signs out through a BrightIdAuthClient configured for BrightExpenses; this method does
        /// not use baseAddress or HttpClient.
        /// </summary>
        public void SignOut()
        {
            BrightIdAuthClient authClient = new BrightIdAuthClient(IntPtr.Zero, null, BrightIdAuthClientConfig.BrightExpenses); //The handle is only required to sign in, so pass NULL
            authClient.SignOut();
        }

    }
}
