/*
 * Holds one reconciliation row built by Covid19WssReconciliation.GetRecords; a null Arnwp is
 * written as an empty CSV field.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    public class Covid19WssReconciliationRecord
    {
        public Employee Employee { get; set; }
        public string PayrollRunReference { get; set; }
        public string LineItemId { get; set; }
        public DateTime PayDate { get; set; }
        public decimal SubsidyAmount { get; set; }
        public decimal? Arnwp { get; set; }
    }
}
