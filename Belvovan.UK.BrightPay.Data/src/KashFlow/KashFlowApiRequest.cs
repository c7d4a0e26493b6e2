/*
 * Sends SOAP 1.2 calls to the accounting web service on a background worker. The constructor picks
 * the endpoint and records the method and URL as request attributes. DoSend then wires the worker
 * to check for cancellation, build the web request, send it and wrap the reply as a
 * KashFlowApiResponse. Completion is handed to DoResponseProcessing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Net;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  internal class KashFlowApiRequest : JournalApiRequest
  {
    public const string BaseUrl = "https://securedwebapp.com/api/service.asmx";
    public const string BaseTestUrl = "https://securedwebapp.com/api/service.asmx";

    public const string ServiceNamespace = "KashFlow";

    public KashFlowApiRequest(KashFlowApiClient client)
      : base(client)
    {
      string method = "POST";
      // The "KashFlow.Url" app setting names the service; without it, both branches give the same
      // address, so the test setting has no effect on the endpoint.
      base.RootUrl = ConfigurationManager.AppSettings["KashFlow.Url"] ?? (Client.Mapping.UseTestWebServiceIfAvailable ? "https://securedwebapp.com/api/service.asmx" : "https://securedwebapp.com/api/service.asmx");

      InitialiseAttributes(method, RootUrl);
    }

    private void InitialiseAttributes(string method, string url)
    {
      ((IWithAttributes)this).SetAttributes(new Dictionary<string, object>()
      {{"Method", method },
        {"Url", url}
      });
    }

    protected override void DoSend(bool isAsync)
    {
      // Both handlers are attached before RunBackgroundWorker starts the worker, so the work and
      // its completion handling are in place when it runs.
      this.CreateBackgroundWorker(isAsync);
      this.BackgroundWorker.DoWork += (sender, args) =>
       {
         if (this.SendCancelledDuringTimeout(args))
           return;
         // The content type is SOAP 1.2 with UTF-8, and the connection uses TLS 1.2; if the
         // request cannot be created, the work ends without a response.
         if (!this.CreateWebRequest("application/soap+xml; charset=utf-8", SecurityProtocolType.Tls12))
           return;
         
         this.SendWebRequest(args, webResponse => new KashFlowApiResponse(this, webResponse));
       };
      this.BackgroundWorker.RunWorkerCompleted += (sender, args) => this.DoResponseProcessing(args);
      this.RunBackgroundWorker();
    }
  }
}
