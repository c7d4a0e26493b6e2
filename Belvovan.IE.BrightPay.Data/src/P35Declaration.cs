/*
 * Totals the amounts owed and paid, and turns their difference into a refund or an amount due.
 */
using System;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    public class P35Declaration
    {
        public decimal Paye { get; set; }
        public decimal Prsi { get; set; }
        public decimal Usc { get; set; }
        public decimal Lpt { get; set; }
        public decimal TotalPaid { get; set; }
        /// <summary>
        /// The sum of PAYE, PRSI, USC and LPT.
        /// </summary>
        public decimal TotalLiable { get { return this.Paye + this.Prsi + this.Usc + this.Lpt; } }
        /// <summary>
        /// At least one of Refund and Due is always zero. For example, with 1500 liable and 1600
        /// paid, Refund is 100 and Due is 0.
        /// </summary>
        public decimal Refund { get { return Math.Max(0.0m, this.TotalPaid - this.TotalLiable); } }
        public decimal Due { get { return Math.Max(0.0m, this.TotalLiable - this.TotalPaid); } }
    }
}
