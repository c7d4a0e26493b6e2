/*
 * Builds a label-to-list map of timeline periods, including tax weeks or tax months only when some
 * subcontractor uses that period type.
 */
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;


namespace Belvovan.UK.BrightPay.Support
{
    public class CisPaymentsUI
    {
        public static Dictionary<string, System.Collections.IList> TimelineDictionary(Entities entities)
        {
            Dictionary<string, System.Collections.IList> dictionary = new Dictionary<string, System.Collections.IList>();

            if (entities.Subcontractors.Any(e => e.TaxPeriodTypeId == TaxPeriodTypeId.Week))
            {
                dictionary["Tax weeks"] = Entities.TaxWeeks;
            }

            if (entities.Subcontractors.Any(e => e.TaxPeriodTypeId == TaxPeriodTypeId.Month))
            {
                dictionary["Tax months"] = Entities.TaxMonths;
            }

            // Empty when no subcontractor is weekly or monthly, so callers get no key at all
            // rather than an empty list.
            return dictionary;
        }
    }
}
