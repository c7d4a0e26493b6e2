/*
 * Builds nominal account options and project lists from the accounting web service. The
 * constructor reads one nominal code record into a code, a display name and an id.
 * GetRetrieveAccountsRequest and GetRetrieveProjectsRequest each build a SOAP call carrying the
 * stored credentials, and return null when either credential is missing. Each attaches a handler
 * that, on an accepted and validating response, replaces the mapping's NominalAccountOptions or
 * its "Projects" data items. Journal posting reads that project list to attach project IDs, so
 * projects must be fetched before posting for those IDs to be sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  internal class KashFlowNominalAccount : NominalAccount
  {
    internal KashFlowNominalAccount(XElement element)
		{
			// We need to pick up the values exactly as we wish all implementations to be as they will 
			// be valid when we come to convert them to the Journal Entries.
      NominalCode = element.XPathSelectElement("./*[local-name() = 'Code']")?.Value;
      Name = element.XPathSelectElement("./*[local-name() = 'Name']")?.Value;
			// The id child is matched in lower case, unlike Code and Name.
			Id = element.XPathSelectElement("./*[local-name() = 'id']")?.Value;

			// The display name combines code and name: code "4000" with name "Sales" gives "4000 -
			// Sales", while an empty name leaves just "4000".
			if (string.IsNullOrEmpty(Name))
				Name = NominalCode;
			else
			Name = NominalCode + " - " + Name;
    }

		public static KashFlowApiRequest GetRetrieveAccountsRequest(KashFlowApiClient client)
    {
      KashFlowCredentialsAuthClient authClient = client.Mapping.CreateCredentialsAuthClient() as KashFlowCredentialsAuthClient;
      if (authClient?.UserName == null || authClient?.Password == null)
        return null;

      string soapEnvelope = Utilities.SOAPClient.SOAPEnvelope_1_2(null, (System.Xml.XmlWriter xw) =>
      {
        xw.WriteStartElement("GetNominalCodes", "KashFlow");
        xw.WriteElementString("UserName", authClient.UserName);
        xw.WriteElementString("Password", authClient.Password);
        xw.WriteEndElement();
      });

      KashFlowApiRequest request = new KashFlowApiRequest(client) { Description = "Requesting nominal codes...", Content = soapEnvelope };
      request.ProcessResponse = r =>
      {
        KashFlowApiResponse response = r as KashFlowApiResponse;
        // A response that was not accepted is ignored, leaving the current options as they are.
        if (response.Status == ApiRequestStatus.Accepted)
        {
          KashFlowApiResponse.WSResult result = response.ServiceResult("//*[local-name() = 'GetNominalCodesResponse']", authClient);
          // A null result, or one whose Status is missing or "NO", leaves the existing options
          // untouched.
          if (result?.Validates() != true)
            return;

          XElement accountCodes = result.Element.XPathSelectElement("./*[local-name() = 'GetNominalCodesResult']");
          // The options are replaced only when the result element is present; an empty result
          // element still replaces them with an empty list.
          if (accountCodes != null)
          {
            List<NominalAccount> nominalAccounts = new List<NominalAccount>();

            IEnumerable<XElement> elements = accountCodes.XPathSelectElements("./*[local-name() = 'NominalCode']");
            foreach (XElement element in elements)
            {
              nominalAccounts.Add(new KashFlowNominalAccount(element));
            }

						// Sort by numeric values before they are identified.
						nominalAccounts = nominalAccounts.OrderBy(account => account.NominalCode?.PadLeft(8, '0')).ToList();
						// Codes are left-padded with zeros to eight characters before sorting, so
						// "50" ("00000050") comes before "4000" ("00004000"); a null code sorts
						// first.
						client.Mapping.NominalAccountOptions = nominalAccounts; 
          }
        }
      };
      return request;
    }

    public static KashFlowApiRequest GetRetrieveProjectsRequest(KashFlowApiClient client)
    {
      KashFlowCredentialsAuthClient authClient = client.Mapping.CreateCredentialsAuthClient() as KashFlowCredentialsAuthClient;
      if (authClient?.UserName == null || authClient?.Password == null)
        return null;

      string soapEnvelope = Utilities.SOAPClient.SOAPEnvelope_1_2(null, (System.Xml.XmlWriter xw) =>
      {
        xw.WriteStartElement("GetProjects", "KashFlow");
        xw.WriteElementString("UserName", authClient.UserName);
        xw.WriteElementString("Password", authClient.Password);
        xw.WriteEndElement();
      });

      KashFlowApiRequest request = new KashFlowApiRequest(client) { Description = "Requesting project identifiers...", Content = soapEnvelope };
      request.ProcessResponse = r =>
      {
        KashFlowApiResponse response = r as KashFlowApiResponse;
        if (response.Status == ApiRequestStatus.Accepted)
        {
          // This follows the same checks as the nominal codes request: an unaccepted, missing or
          // non-validating result leaves the stored projects unchanged.
          KashFlowApiResponse.WSResult result = response.ServiceResult("//*[local-name() = 'GetProjectsResponse']", authClient);
          if (result?.Validates() != true)
            return;

          XElement docElement = result.Element.XPathSelectElement("./*[local-name() = 'GetProjectsResult']");
          if (docElement != null)
          {
            List<JournalApiDataItem> projects = new List<JournalApiDataItem>();
            IEnumerable<XElement> elements = docElement.XPathSelectElements("./*[local-name() = 'BasicDataset']");
            foreach (XElement element in elements)
            {
              projects.Add(new KashFlowApiDataItem(element));
            }

            // Projects are sorted by Key with the default string comparer.
            projects = projects.OrderBy(p => p.Key).ToList();
            // Assigning the entry replaces any earlier list; ConvertToSOAP reads this key when
            // tracking departments.
            client.Mapping.ApiDataItemsStore["Projects"] = projects;
          }
        }
      };
      return request;
    }
  }
}
