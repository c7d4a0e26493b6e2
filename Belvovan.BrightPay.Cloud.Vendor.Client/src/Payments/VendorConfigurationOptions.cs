/*
 * Prompt and choices from a response. The client preselects the option matching SelectedValue,
 * otherwise the first option.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class VendorConfigurationOptions {
        public string OptionTypeCode { get; set; }
        public string SelectedValue { get; set; }
        public string Prompt{ get; set; }
        public List<VendorConfigurationOption> Options { get; set; }
        public bool AllowRemember{ get; set; }
    }
}
