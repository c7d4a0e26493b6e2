#region Using directives

using Belvovan.BrightPay.Cloud.Client.Models;

#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{

 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.ValidateEmployerFailed event
 /// </summary>
 public class ValidateEmployerFailedEventArgs : CloudClientErrorEventArgs
 {
  /// <summary>
  /// Gets or sets whether the error came from the subscriber wanting to reset their account
  /// </summary>
  public bool IsReset { get; set; }

  /// <summary>Initializes a new instance of the <see cref="ValidateEmployerFailedEventArgs"/> class.</summary>
  /// <param name="output">The response output.</param>
  /// <param name="identity">The client generated identity.</param>
  /// <param name="isReset">If set to <c>true</c> the call was made due to the subscriber requesting a reset of their account.</param>
  public ValidateEmployerFailedEventArgs(BaseOutput output, string identity, bool isReset) : base(output, identity)
  {
   // Lets handlers tell a validation failure during an account reset from an ordinary one; the
   // setter is public, so it can be changed.
   IsReset = isReset;
  }
 }

 #endregion Classes

 }
