/*
 * Holds the list of vendor configurations returned by the vendor list request.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class DynamicPaymentVendorListResponse {
        public List<DynamicPaymentVendorServiceConfiguration> Vendors { get; set; }
    }
}
