#region Using directives

using System.Collections.Generic;
using System.Linq;

using Belvovan.BrightPay.Cloud.Client.Models;

#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{

 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.ConnectFailed event
 /// </summary>
 public class SignInFailedEventArgs : CloudClientErrorEventArgs
 {
  /// <summary>
  /// Gets or sets whether the error is related to don't having the account ID or not
  /// </summary>
  public bool RequiresCustomerId { get; set; }

  /// <summary>
  /// Gets any customer options that can be used to allow the user to select the correct account
  /// </summary>
  /// <remarks>The dictionary is keyed by the account ID (e.g. the cloud ID), the value is the account name.</remarks>
  public Dictionary<string, string> CustomerOptions { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="SignInFailedEventArgs"/> class.</summary>
  /// <param name="output">The response output.</param>
  public SignInFailedEventArgs(ClientConnectOutput output) : this(output, null)
  {
  }

  /// <summary>Initializes a new instance of the <see cref="SignInFailedEventArgs"/> class.</summary>
  /// <param name="output">The response output.</param>
  /// <param name="identity">The client generated identity.</param>
  public SignInFailedEventArgs(ClientConnectOutput output, string identity) : base(output, identity)
  {
   // Only a CustomerUnsupplied result fills the options. For any other result, RequiresCustomerId
   // stays false and CustomerOptions stays null. A null output throws here.
   if (output.Result == CloudResult.CustomerUnsupplied)
   {
    RequiresCustomerId = true;
    // A fresh dictionary per instance, so handlers never share option sets.
    CustomerOptions = new Dictionary<string, string>();
    // Options are added in name order. A repeated CustomerID overwrites the earlier one, so the
    // last in name order wins. A null ID, or null CustomerOptions, throws.
    foreach (var option in output.CustomerOptions.OrderBy(e => e.CustomerName))
     CustomerOptions[option.CustomerID] = option.CustomerName;
   }
  }
 }

 #endregion Classes

 }
