/*
 * Event data that carries a single token response.
 */
using System;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceTokenResponseEventArgs : EventArgs
    {
        public VendorServiceTokenResponse TokenResponse { get; set; }
    }
}
