#region Using directives

using System.Collections.Generic;

#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{
 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedGetBackups event
 /// </summary>
 public class RetrievedBackupsEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets the available backups
  /// </summary>
  public List<Backup> Backups { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="RetrievedBackupsEventArgs"/> class.</summary>
  /// <param name="backups">The backups.</param>
  /// <param name="identity">The client generated identity.</param>
  public RetrievedBackupsEventArgs(List<Backup> backups, string identity) : base(identity)
  {
   // The private setter only stops the list being replaced; its items can still be added or
   // removed by any handler.
   Backups = backups;
  }
 }

 #endregion Classes

 }
