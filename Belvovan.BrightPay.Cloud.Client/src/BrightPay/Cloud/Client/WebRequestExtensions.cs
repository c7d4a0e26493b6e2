using System;
using System.Net;


namespace Belvovan.BrightPay.Cloud.Client
{
  public static class WebRequestExtensions
  {
    /// <summary>
    /// Usually throws WebException if an error returned from WebResponse, This extension returns WebResponse instead.
    /// </summary>
    public static WebResponse BetterEndGetResponse(this WebRequest request, IAsyncResult asyncResult)
    {
      try
      {
        return request.EndGetResponse(asyncResult);
      }
      catch (WebException ex)
      {
        if (ex.Response != null)
        {
          return ex.Response;
        }
        throw;
      }
    }

    /// <summary>
    /// Usually throws WebException if an error returned from WebResponse, This extension returns WebResponse instead.
    /// </summary>
    public static WebResponse BetterGetResponse(this WebRequest request)
    {
      try
      {
        return request.GetResponse();
      }
      catch (WebException ex)
      {
        if (ex.Response != null)
        {
          return ex.Response;
        }
        throw;
      }
    }

  }
}
