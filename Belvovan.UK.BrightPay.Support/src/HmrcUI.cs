/*
 * Builds HMRC payment data from the Entities context: a timeline of payments, and the EPS
 * submission for a tax month. The EPS method reuses a matching existing EPS before creating a new
 * one, and its single result key, "existing" or "new", says which happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Support
{

	public class HmrcUI
	{
		/// <summary>
		/// The key comes from the given payment's period type, but the list holds every HMRC
		/// payment in the context, ordered by period end date.
		/// </summary>
		public static Dictionary<string, System.Collections.IList> TimelineDictionary(Entities entities, HmrcPayment hmrcPayment)
		{
			var type = hmrcPayment.PeriodType;
			return new Dictionary<string, System.Collections.IList>()
            {
                {type, entities.HmrcPayments.OrderBy(e => e.PeriodEndDate).ToList()},
            };
		}

        public static Dictionary<string, GatewaySubmission> AutoTaxMonthEpsSubmission(Entities entities, int requestedMonthNumber)
        {
            // Only payments with recoverable amounts or Apprenticeship Levy qualify; null is
            // returned when none matches the month number.
            var hmrcPayment = entities.HmrcPayments.ToList().Where(e => e.HasRecoverableAmounts() || e.IsPayingApprenticeshipLevy).FirstOrDefault(e => e.MonthNumber == requestedMonthNumber);
            if (hmrcPayment == null)
                return null;
            
            GatewaySubmission result;

            // Steps one month at a time from the payment's period end up to, but not including,
            // the start of the following payroll calendar.
            for(var monthEndDate = hmrcPayment.PeriodEndDate; monthEndDate < Constants.StartOfFollowingPayrollCalendar; monthEndDate = monthEndDate.AddMonths(1))
            {
                var query = entities.GatewaySubmissions.Where(e => e.Type == GatewaySubmissionType.Eps);
                if (hmrcPayment.HasRecoverableAmounts())
                {
                    // The "s" format gives yyyy-MM-ddTHH:mm:ss, so the match is a plain substring
                    // test on the stored attribute text.
                    var attributeString = "\"HmrcPeriodEndDate\":" + monthEndDate.ToString("s");
                    query = query.Where(e => e.Attributes.Contains(attributeString));
                }
                if (hmrcPayment.IsPayingApprenticeshipLevy)
                {
                    var attributeString = "\"ApprenticeshipLevyHmrcPeriodEndDate\":" + monthEndDate.ToString("s");
                    query = query.Where(e => e.Attributes.Contains(attributeString));
                }
                var eps = query.FirstOrDefault();
                if (eps != null)
                    return new Dictionary<string, GatewaySubmission>() { { "existing", eps } };
            }

            // Each part is passed only when it applies; the minimum UTC dates and the null or
            // default values fill the remaining arguments.
            result = Gateway.Eps.Create(entities, hmrcPayment.HasRecoverableAmounts() ? hmrcPayment : null, hmrcPayment.IsPayingApprenticeshipLevy ? hmrcPayment : null, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, null, default(StateAidSector), null, false);

            return new Dictionary<string, GatewaySubmission>() { { "new", result } };
        }
	}
}
