/*
    # public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
     */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.XPath;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.OSX.Support
{
    /// <summary>
    /// Turns the shared totals calculation into plain lists keyed by name, so callers need no
    /// observable collections.
    /// </summary>
    public class PayrollUI
    {
        public static Dictionary<string, List<Object>> PayslipCalculationTotals(Payslip payslip)
        {
            var totals = new ObservableCollection<Object> ();
            var thisEmploymentCumulativeTotals = new ObservableCollection<Object>();
            var previousEmploymentCumulativeTotals = new ObservableCollection<Object>();
            var combinedCumulativeTotals = new ObservableCollection<Object>();

            // The shared routine fills the four collections passed in, which is why they are
            // created empty just before this call.
            Belvovan.UK.BrightPay.Support.PayrollUI.UpdatePayslipCalculationTotals(payslip, totals, thisEmploymentCumulativeTotals, previousEmploymentCumulativeTotals, combinedCumulativeTotals);

            var retVal = new Dictionary<string, List<Object>>();
            // The keys are fixed strings that callers look up by name; renaming one breaks every
            // lookup of it.
            retVal["totals"] = totals.ToList();
            retVal["thisEmploymentCumulativeTotals"] = thisEmploymentCumulativeTotals.ToList();
            retVal["previousEmploymentCumulativeTotals"] = previousEmploymentCumulativeTotals.ToList();
            retVal["combinedCumulativeTotals"] = combinedCumulativeTotals.ToList();

            return retVal;
        }

        public static Dictionary<string, List<Object>> SubcontractorPayslipCalculationTotals(SubcontractorPayslip payslip)
        {
            var totals = new ObservableCollection<Object>();
            var cumulativeTotals = new ObservableCollection<Object>();

            // The subcontractor overload fills only two collections, so this result has just
            // "totals" and "cumulativeTotals".
            Belvovan.UK.BrightPay.Support.PayrollUI.UpdatePayslipCalculationTotals(payslip, totals, cumulativeTotals);

            var retVal = new Dictionary<string, List<Object>>();
            retVal["totals"] = totals.ToList();
            retVal["cumulativeTotals"] = cumulativeTotals.ToList();
            
            return retVal;
        }

        /// <summary>
        /// Recalculates only payslips the context tracks as Modified; added or unchanged payslips
        /// are not touched, so call this before saving.
        /// </summary>
        public static void RecalculateModifiedPayslips(Entities entities)
        {   // workaround for performance problems in EF with large payruns where you modify and save several times

            // Non-Payslip entries are filtered out first, so the cast never yields null.
            foreach (var payslip in entities.ObjectStateManager
                .GetObjectStateEntries(System.Data.Entity.EntityState.Modified)
                .Where(e => e.Entity is Payslip)
                .Select(e => e.Entity as Payslip))
            {
                // workaround for performance problems in EF with large payruns where you modify and save several times
                payslip.Calculate();
            }
        }
    }
}
