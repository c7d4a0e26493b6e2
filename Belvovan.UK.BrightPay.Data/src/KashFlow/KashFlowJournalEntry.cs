/*
 * Turns journal entries into SOAP insert-journal requests, one per distinct entry date in
 * ascending order. GetPostJournalEntriesRequests reads the user name and password from the
 * mapping's credentials client. It passes them, with each date's entries, to ConvertToSOAP.
 * ConvertToSOAP writes the journal lines and, when tracking is on, looks up a project ID in the
 * list the mapping stores under "Projects". Each request's handler runs ServiceResult on the
 * InsertJournalResponse element, so a reported fault lands in the response's Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
	internal class KashFlowJournalEntry
	{
		/// <summary>
		/// As an iterator, this runs nothing until enumerated; when the user name or password is
		/// missing, it yields a single null and stops.
		/// </summary>
		public static IEnumerable<KashFlowApiRequest> GetPostJournalEntriesRequests(
			KashFlowApiClient client, IEnumerable<JournalEntry> journalEntries)
		{
			KashFlowCredentialsAuthClient authClient
				= client.Mapping.CreateCredentialsAuthClient() as KashFlowCredentialsAuthClient;
			if (authClient?.UserName == null || authClient?.Password == null)
			{
				yield return null;
				yield break;
			}

			// Each date gets its own request, so every request holds entries for one journal date;
			// for example, entries dated 1, 1 and 3 March become two requests, 1 March first.
			foreach (var date in journalEntries.Select(e => e.Date).Distinct().OrderBy(e => e))
			{
				KashFlowApiRequest request = new KashFlowApiRequest(client)
				{
					Description = string.Format($"Sending journal for {date:d MMMM yyyy}..."),
					Content = ConvertToSOAP(client, authClient,
						journalEntries.Where(e => e.Date == date),
						client.Mapping.IsTracking,
						client.Mapping.TrackingCategoryName)
				};
				request.ProcessResponse = r =>
				{
					KashFlowApiResponse response = r as KashFlowApiResponse;
					if (response.Status == ApiRequestStatus.Accepted)
					{
						response.ServiceResult("//*[local-name() = 'InsertJournalResponse']", authClient);
					}
				};

				yield return request;
			}
		}

		private static string ConvertToSOAP(
			KashFlowApiClient client,
			KashFlowCredentialsAuthClient authClient,
			IEnumerable<JournalEntry> journalEntries, bool trackDepartments, string defaultDepartmentName)
		{
			string soapEnvelope = Utilities.SOAPClient.SOAPEnvelope_1_2(
				null,
				(System.Xml.XmlWriter xw) =>
				{
					List<JournalApiDataItem> projectDataItems = null;
					if (trackDepartments)
					{
						client.Mapping.ApiDataItemsStore.TryGetValue("Projects", out projectDataItems);
					}

					// All entries passed in share one date, and the caller only passes non-empty
					// date groups, so the first entry's date stands for the whole journal.
					var jeDate = journalEntries.First().Date.ToString("o");
					xw.WriteStartElement("InsertJournal", "KashFlow");
					xw.WriteElementString("UserName", authClient.UserName);
					xw.WriteElementString("Password", authClient.Password);
					xw.WriteStartElement("Jnl");
					xw.WriteElementString("DBID", "0");
					xw.WriteElementString("JournalDate", jeDate);
					xw.WriteElementString("Comment", "Sent from BrightPay");
					xw.WriteStartElement("Lines");
					foreach (var journalEntry in journalEntries)
					{
						xw.WriteStartElement("anyType");
						xw.WriteAttributeString("xsi", "type", null, "JournalLine");
						xw.WriteElementString("NominalID", journalEntry.Code);
						xw.WriteElementString("Comment", journalEntry.Reference);
						// Credits are sent negative and debits positive, written in invariant
						// culture; a credit of 125.50 becomes "-125.50".
						var amount = (journalEntry.IsCredit ? -1 : 1) * journalEntry.Amount;
						xw.WriteElementString("Amount", amount.ToString(System.Globalization.CultureInfo.InvariantCulture));
						xw.WriteElementString("JournalDate", jeDate);
						// projectDataItems is null when tracking is off or no project list has
						// been stored, and then no ProjId is written.
						if (projectDataItems != null)
						{
							// The entry's own tracking option name takes priority; otherwise the
							// mapping's tracking category name is used.
							var departmentName = !string.IsNullOrEmpty(journalEntry.TrackingOptionName)
								? journalEntry.TrackingOptionName
								: defaultDepartmentName;
							if (!string.IsNullOrEmpty(departmentName))
							{
								// Project names are matched case-insensitively against each item's
								// Key; an unmatched or ID-less project only adds a trace warning,
								// and the line is sent without ProjId.
								var item = projectDataItems.FirstOrDefault(e
									=> string.Equals(e.Key, departmentName, StringComparison.CurrentCultureIgnoreCase));
								if (item?.ID != null)
								{
									xw.WriteElementString("ProjId", item.ID.ToString());
								}
								else
								{
									client.TraceLine(string.Concat(
										"Warning: matching KashFlow project not found for department: ", departmentName));
								}
							}
						}
						xw.WriteEndElement();
					}
					// Closes Lines, Jnl and InsertJournal, in that order.
					xw.WriteEndElement();
					xw.WriteEndElement();
					xw.WriteEndElement();
				});
			return soapEnvelope;
		}
	}
}
