/*
 * Header, text and labelled items that summarise a vendor configuration.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class VendorConfigurationSummary {
        public string Header { get; set; }
        public string Text { get; set; }
        public List<VendorConfigurationSummaryItem> Items { get; set; }
    }
}
