#region Using directives


#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{
 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedValidateEmployer event
 /// </summary>
 public class ValidateEmployerEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets or sets the cloud employer
  /// </summary>
  public CloudEmployer Employer { get; set; }

  /// <summary>Initializes a new instance of the <see cref="ValidateEmployerEventArgs"/> class.</summary>
  /// <param name="identity">The client generated identity.</param>
  /// <param name="employer">The cloud employer.</param>
  public ValidateEmployerEventArgs(string identity, CloudEmployer employer) : base(identity)
  {
   // The employer reference is stored as given and may be null; the public setter lets handlers
   // replace it.
   Employer = employer;
  }
 }

 #endregion Classes

 }
