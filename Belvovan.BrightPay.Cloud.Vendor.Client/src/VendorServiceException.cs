/*
 * Wraps a VendorServiceFault in an exception whose message is the fault's title, and keeps the
 * client, request and response that produced it. When it is constructed, it writes the fault's
 * title, status, instance and detail to the client's trace, if a client and a fault are present.
 */
using System;
using System.Text;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceException : Exception
    {

        public string Title { get; set; }
        public string Detail { get; set; }
        public int? Status { get; set; }
        public string Instance { get; set; }

        public VendorServiceRequest Request { get; set; }
        public VendorServiceResponse Response { get; set; }

        public VendorServiceClient Client { get; set; }
        public VendorServiceFault Fault { get; set; }
        
        /// <summary>
        /// The fault must not be null, because its Title is read for the base message before this
        /// body runs. Request and response are optional and may stay null.
        /// </summary>
        public VendorServiceException(VendorServiceClient client, VendorServiceFault vendorServiceFault, VendorServiceRequest request = null, VendorServiceResponse response = null) : base(vendorServiceFault.Title)
        {
            this.Client = client;
            this.Fault = vendorServiceFault;
            this.Request = request;
            this.Response = response;

            _log();
        }

        /// <summary>
        /// Logging runs inside the constructor, so any exception from building or writing the trace
        /// text is caught here rather than escaping from the constructor.
        /// </summary>
        void _log()
        {
            try
            {
                if (this.Client != null)
                {
                    if (this.Fault != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine("Fault encountered: " + this.Fault.Title);
                        if (this.Fault.Status.HasValue) sb.AppendLine($"Fault Status: {this.Fault.Status.Value}");
                        if (!string.IsNullOrEmpty(this.Fault.Instance)) sb.AppendLine("Fault Instance ID: " + this.Fault.Instance);
                        sb.AppendLine("Fault detail: " + this.Fault.Detail);
                        this.Client.TraceLine(sb.ToString(), false, ContentType.Any);
                    }
                }
            }
            catch(Exception exc)
            {
                // A second failure while reporting the first is swallowed, so constructing the
                // exception never throws from logging.
                try
                {
                    this.Client.TraceLine("Error logging vendor service fault, " + exc.Message, false, ContentType.Any);
                }
                catch { }
            }
        }
    }
}
