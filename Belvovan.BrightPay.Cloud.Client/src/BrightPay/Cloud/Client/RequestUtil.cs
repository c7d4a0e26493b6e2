/*
 * Builds HttpWebRequest objects with the client's fixed headers and credentials, and sets or
 * replaces single headers.
 */
using System;
using System.Linq;
using System.Net;

namespace Belvovan.BrightPay.Cloud.Client
{
  internal class RequestUtil
  {
    internal static HttpWebRequest BuildRequest(string Host, string Url, string Method, string ContentType, string Accept, int TimeoutSeconds)
    {
      HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
      request.Method = Method;
      request.Host = Host;
      request.Credentials = CredentialCache.DefaultCredentials;      
      request.ContentType = ContentType;
      request.Headers.Add("client-version", "1");
      request.UserAgent = "brightpay-client";
      request.Accept = Accept;
      // Seconds are converted to milliseconds, so a value of 30 gives a timeout of 30000.
      request.Timeout = Convert.ToInt32(new TimeSpan(0,0,TimeoutSeconds).TotalMilliseconds);
      return request;
    }

    internal static void SetHeader(HttpWebRequest request, string sHeader, string sValue)
    {
      // Adds the header when it is absent and overwrites it otherwise, so the header ends with a
      // single value.
      if (request.Headers.AllKeys.Contains(sHeader) == false)
      {
        request.Headers.Add(sHeader, sValue);
      }
      else
      {
        request.Headers[sHeader] = sValue;
      }
    }
  }
}
