/*
 * Defines small data holders for a cloud client: host settings that build action URLs, the inputs
 * and outputs of a request call, and exception details. HostProperties finds an action's resource
 * path by name and builds a URL from its own protocol and host. ProcessRequestInput starts with
 * default settings. ProcessRequestOutput carries either the HTTP response or the exception, and
 * closes the response stream when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Dynamic;
using System.Linq;
using System.Net;
using Belvovan.BrightPay.Cloud.Client.Models;
using System.Security.Cryptography;
using System.Text;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using Belvovan.BrightPay.Cloud.Common;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class HostAction
    {
        public string ActionName { get; set; }
        public string ActionResource { get; set; }
    }

    public class HostProperties
    {
        public string HostName { get; set; }

        public string Protocol { get; set; }

        public List<HostAction> HostActions { get; set; }

        public HostProperties()
        {
            this.HostName = "localhost";
            this.Protocol = "http";
            this.HostActions = new List<HostAction>();
        }

        public string GetActionUrl(string sClientAction)
        {
            HostAction ha = this.HostActions.Where(a => a.ActionName == sClientAction).FirstOrDefault();
            if(ha == null)
            {
                ha = this.HostActions.Where(a => a.ActionName == "ClientMethod").FirstOrDefault();
            }
            return string.Format("{0}://{1}/{2}", this.Protocol, this.HostName, ha.ActionResource);
        }
    }

    internal class ProcessRequestInput
    {
        internal string ClientAction { get; set; }

        internal object Payload { get; set; }

        internal Dictionary<string, string> Headers { get; set; }

        internal int TimeoutSeconds { get; set; }

        internal bool IsRetry { get; set; }

        internal bool Sign { get; set; }

        /// <summary>
        /// Defaults are no action, no payload, no headers, a 60-second timeout, not a retry, and
        /// signing on.
        /// </summary>
        internal ProcessRequestInput()
        {
            this.ClientAction = string.Empty;
            this.Payload = null;
            this.Headers = new Dictionary<string, string>();
            this.TimeoutSeconds = 60;
            this.IsRetry = false;            
            this.Sign = true;
        }
    }

    internal class ProcessRequestOutput : IDisposable
    {
        internal HttpWebResponse Response { get; set; }

        internal Exception Exception { get; set; }

        internal short ErrorCode { get; set; }

        internal int PayloadSize { get; set; }

        /// <summary>
        /// Adds the exception type and message on their own line, then the HTTP status code and
        /// description, each only when present; returns an empty string when neither is set.
        /// </summary>
        internal string GetErrorMessage()
        {
            StringBuilder sbSan = new StringBuilder();
            if (this.Exception != null)
            {
                sbSan.AppendFormat("{0} - {1}", this.Exception.GetType(), this.Exception.Message).AppendLine();
            }
            if (this.Response != null)
            {
                sbSan.AppendFormat("HTTP response code: {0} - {1}", this.Response.StatusCode, this.Response.StatusDescription);
            }
            return sbSan.ToString();
        }

        /// <summary>
        /// Closes the response stream, ignoring any error, and clears Response, so a second Dispose
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.Response != null)
                {
                    try
                    {
                        this.Response.GetResponseStream().Close();
                    }
                    catch { }
                    this.Response = null;
                }
            }
            catch { }
        }
    }

    public class CloudClientExceptionData
    {
        public System.Exception Exception { get; set; }

        public CloudClientExceptionType ExceptionType { get; set; }

        public ClientPayrollRequestItem RequestItem { get; set; }
    }
}
