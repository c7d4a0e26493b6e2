/*
 * Extends the vendor configuration with the payment action path, pay date bounds and a payment
 * limit. It also holds the vendor logos as Base64 text and decodes them into bytes on first use.
 */
using System;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class DynamicPaymentVendorServiceConfiguration :VendorServiceConfiguration {
        private byte[] _vendorLogoSmallBytes;
        private byte[] _vendorLogoLargeBytes;
        
        public DynamicPaymentVendorServiceConfiguration() {
            // Default path segment appended to ApiBaseUrl to form the payment action URL.
            PaymentActionMethod="paymentaction";
        }
    
        public string PaymentActionMethod { get; set; }
        
        /// <summary>
        /// Parsed by the client with DateTime.Parse; an unparsable value makes it default to today
        /// plus two days.
        /// </summary>
        public string MinPayDate { get; set; }
        
        public string MaxPayDate { get; set; }
        
        public int MaxPayments { get; set; }
      
        /// <summary>
        /// Decodes once on the first read and caches the bytes, so later changes to the Base64 text
        /// are not picked up. Invalid Base64 throws FormatException.
        /// </summary>
        public byte[] VendorLogoSmallBytes {
            get {
                if(this._vendorLogoSmallBytes ==null && !String.IsNullOrWhiteSpace(VendorLogoSmallBase64)) { 
                    this._vendorLogoSmallBytes=Convert.FromBase64String(VendorLogoSmallBase64);
                }
                return this._vendorLogoSmallBytes;
            }
            
        }
        
        public byte[] VendorLogoLargeBytes {
            get {
                if(this._vendorLogoLargeBytes ==null && !String.IsNullOrWhiteSpace(VendorLogoLargeBase64)) { 
                    this._vendorLogoLargeBytes=Convert.FromBase64String(VendorLogoLargeBase64);
                }
                return this._vendorLogoLargeBytes;
            }
            
        }
        
    }
}
