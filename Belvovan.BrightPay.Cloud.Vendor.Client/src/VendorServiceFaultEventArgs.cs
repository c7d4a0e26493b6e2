/*
 * Event data for a service fault, pairing the fault with its request and response.
 */
using System;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceFaultEventArgs : EventArgs
    {
        public VendorServiceRequest Request { get; set; }
        public VendorServiceResponse Response { get; set; }
        public VendorServiceFault Fault { get; set; }

    }
}
