#region Using directives


#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{
 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedGetManageAccountUrl event
 /// </summary>
 public class RetrievedManageAccountUrlEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets the url that can be used to send the subscriber to the cloud management website
  /// </summary>
  public string Url { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="RetrievedManageAccountUrlEventArgs"/> class.</summary>
  /// <param name="url">The created url.</param>
  /// <param name="identity">The client generated identity.</param>
  public RetrievedManageAccountUrlEventArgs(string url, string identity) : base(identity)
  {
   // The URL is stored exactly as supplied; nothing here checks that it is well formed or
   // non-null.
   Url = url;
  }
 }

 #endregion Classes

 }
