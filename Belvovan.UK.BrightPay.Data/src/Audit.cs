using System;
using System.Linq;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Represents a payslip item audit.
    /// </summary>
    public sealed class Audit
    {
        /// <summary>
        /// Type of payslip item.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Type of period.
        /// </summary>
        public string PeriodType { get; set; }

        /// <summary>
        /// List of period number.
        /// </summary>
        public List<Int32> PeriodNumbers { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Audit"/> class.
        /// </summary>
        /// <param name="value">Type of payslip item.</param>
        /// <param name="periodType">Type of period.</param>
        public Audit(string value, string periodType)
        {
            Value = value;
            PeriodType = periodType;
            // This constructor starts with an empty list, so PeriodNumbers is never null after it.
            PeriodNumbers = new List<int>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Audit"/> class.
        /// </summary>
        /// <param name="value">Type of payslip item.</param>
        /// <param name="periodType">Type of period.</param>
        /// <param name="periodNumbers">Period numbers.</param>
        public Audit(string value, string periodType, params Int32[] periodNumbers)
        {
            Value = value;
            PeriodType = periodType;
            // The list is a fresh copy of the supplied numbers, so later changes to the array are
            // not seen. A null array throws here.
            PeriodNumbers = periodNumbers.ToList();
        }
    }
}
