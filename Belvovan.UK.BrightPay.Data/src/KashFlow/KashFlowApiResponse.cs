/*
 * Wraps a reply from the accounting web service. The constructor reads the body as XML and parses
 * it into an XDocument. ServiceResult later locates a caller-chosen response element within that
 * document. WSResult pulls the Status and StatusDetail children from the element. When they do not
 * validate, ServiceResult stores them in FaultInfo, whose setter copies the detail into Error and
 * traces it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Linq;
using System.Xml.XPath;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  internal class KashFlowApiResponse : JournalApiResponse
  {
    private Dictionary<string, object> _FaultInfo;

    private XDocument XDocumentContent { get; set; }    

    public Dictionary<string, object> FaultInfo
    {
      get { return this._FaultInfo; }
      private set
      {
        // Setting the same dictionary again, or a null or empty one, does nothing further; only a
        // new non-empty dictionary updates Error and writes a trace.
        if (this._FaultInfo == value)
          return;
        this._FaultInfo = value;

        if (this._FaultInfo == null || this._FaultInfo.Count == 0) return;

        try
        {
          object detail;
          if (this._FaultInfo.TryGetValue("statusDetail", out detail))
          {
            // Error becomes null when the detail is present but not a string.
            Error = detail as string;
          }
        }
        catch (System.Exception exception)
        {
          Request.Client.TraceLine(exception.ToString());
        }
        // This trace is written even when reading the detail threw.
        Request.Client.TraceLine($"Error:{this.Error}{Environment.NewLine}Info:{this.ErrorAdditionalInfo}");
      }
    }

    public KashFlowApiResponse(KashFlowApiRequest request, HttpWebResponse webResponse)
      : base(request, webResponse)
    {
      this.InvokeRead(() =>
      {
        ReadContent(ContentType.Xml);
        // A null body leaves XDocumentContent null; WSResult then finds no element, and
        // ServiceResult rejects the response.
        if (Content != null)
          XDocumentContent = XDocument.Parse(Content);
      });
    }

    /// <summary>
    /// Returns a <see cref="WSResult"/> after the xml has been validated and read.
    /// Additionally fills <see cref="FaultInfo"/>.
    /// </summary>
    /// <param name="xQuery">
    /// A <see cref="String"/> representing an xquery expression
    /// where the first node is the element containing the return value.
    /// </param>
    public WSResult ServiceResult(string xQuery, KashFlowCredentialsAuthClient authClient = null)
    {
      WSResult result = null;
      try
      {
        result = new WSResult(XDocumentContent, xQuery);

        // A missing element counts as a failed response: Status becomes Rejected and null is
        // returned.
        if (result.Element == null)
        {
          this.Status = ApiRequestStatus.Rejected;
          this.Error = "An error occurred processing the response for query : " + xQuery;
          return null;
        }
        // A result that fails validation is still returned, so callers must check Validates
        // themselves.
        if (!result.Validates())
          this.FaultInfo = new Dictionary<string, object>() {
              { "statusDetail", result.StatusDetail },
              { "status", result.Status },
            };

      }
      catch (System.Exception exception)
      {
        // Any exception, such as one from XPath evaluation, rejects the response and returns null.
        this.Status = ApiRequestStatus.Rejected;
        this.Error = exception.Message;
        result = null;
      }
      return result;
    }

    internal class WSResult
    {
      public string StatusDetail { get; set; }

      public string Status { get; set; }

      public XElement Element { get; set; }

      public bool Validates()
      {
        // For example, Status "OK" validates, "NO" fails, and a missing Status child fails.
        return this.Element != null && this.Status != null && this.Status != "NO";
      }

      public WSResult(XDocument xDocument, string xQuery)
      {
        // With no document or no query, every property stays null and Validates returns false.
        if (xDocument == null || xQuery == null)
          return;

        this.Element = xDocument.XPathSelectElement(xQuery);

        if (this.Element == null)
          return;

        XElement element = this.Element.XPathSelectElement("./*[local-name() = 'Status']");
        this.Status = element?.Value;

        XElement xmlElement = this.Element.XPathSelectElement("./*[local-name() = 'StatusDetail']");
        this.StatusDetail = xmlElement?.Value;
      }
    }
  }
}
