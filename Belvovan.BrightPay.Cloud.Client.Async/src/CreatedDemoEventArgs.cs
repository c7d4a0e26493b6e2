#region Using directives


#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{
 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedCreateDemo event
 /// </summary>
 public class CreatedDemoEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets the url of the created demo account
  /// </summary>
  public string Url { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="CreatedDemoEventArgs"/> class.</summary>
  /// <param name="url">The url of the restore demo backup.</param>
  /// <param name="identity">The client generated identity.</param>
  public CreatedDemoEventArgs(string url, string identity) : base(identity)
  {
   // The URL is stored unchecked; null or empty values pass straight through to handlers.
   Url = url;
  }
 }

 #endregion Classes

 }
