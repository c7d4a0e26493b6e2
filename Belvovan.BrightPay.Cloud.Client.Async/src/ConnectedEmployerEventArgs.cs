#region Using directives


#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{
 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedConnectEmployer event
 /// </summary>
 public class ConnectedEmployerEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets the cloud ID of the connected employer
  /// </summary>
  public string CloudId { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="ConnectedEmployerEventArgs"/> class.</summary>
  /// <param name="cloudId">The created cloud ID.</param>
  /// <param name="identity">The client generated identity.</param>
  public ConnectedEmployerEventArgs(string cloudId, string identity) : base(identity)
  {
   // The ID is stored as given, with no check for null or empty; the private setter fixes it once
   // the event is raised.
   CloudId = cloudId;
  }
 }

 #endregion Classes

 }
