/*
 * Declares what a vendor service client must expose: logging controls and trace output, a settable
 * fault handler, identifying strings, and ways to test for, delete or revoke its tokens.
 */
using System;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Belvovan.BrightPay.Cloud.Client.Vendor
{
    public interface IBelvovanVendorServiceClient
    {
        void EnableFileLogging();
        void DisableFileLogging();
        string Trace(bool ascending = true);
        string TraceErrors(bool ascending = true);
        EventHandler<global::Belvovan.BrightPay.Cloud.Vendor.Client.VendorServiceFaultEventArgs> ServiceFault { get; set; }
        string VendorName { get; set; }
        string VendorID { get; set; }
        string EmployerIdentifier { get; set; }
        void DeleteToken();
        Task RevokeVendorServiceTokenAsync();
        void RevokeApiAccessToken();
        bool HasToken();
    }
}
