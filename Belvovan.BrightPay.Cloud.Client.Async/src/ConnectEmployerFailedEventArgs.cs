#region Using directives

using Belvovan.BrightPay.Cloud.Client.Models;

#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{

 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.ConnectEmployerFailed event
 /// </summary>
 public class ConnectEmployerFailedEventArgs : CloudClientErrorEventArgs
 {
  /// <summary>
  /// Gets or sets whether the error is related to no available spaces
  /// </summary>
  public bool IsNoSpaces { get; set; }

  /// <summary>Initializes a new instance of the <see cref="ConnectEmployerFailedEventArgs"/> class.</summary>
  /// <param name="isNoSpaces">If set to <c>true</c> the error is related to no available spaces.</param>
  /// <param name="output">The response output.</param>
  /// <param name="identity">The client generated identity.</param>
  public ConnectEmployerFailedEventArgs(bool isNoSpaces, BaseOutput output, string identity) : base(output, identity)
  {
   // Kept as a public setter, so any handler can change the flag that later handlers see.
   IsNoSpaces = isNoSpaces;
  }
 }

 #endregion Classes

 }
