#region Using directives

using System;

#endregion

namespace Belvovan.BrightPay.Cloud.Client.Async
{

 #region Classes

 /// <summary>
 /// Defines the event arguments passed to the CloudClientAsync.FinishedDownloadBackup event
 /// </summary>
 public class DownloadedBackupEventArgs : CloudClientEventArgs
 {
  /// <summary>
  /// Gets the downloaded backup data
  /// </summary>
  public byte[] Data { get; private set; }

  /// <summary>Initializes a new instance of the <see cref="DownloadedBackupEventArgs"/> class.</summary>
  /// <param name="data">The downloaded data.</param>
  /// <param name="identity">The client generated identity.</param>
  public DownloadedBackupEventArgs(byte[] data, string identity) : base(identity)
  {
   // Only the array reference is stored, so handlers and the caller share one buffer. Changes made
   // by one handler are seen by all, and a null array is kept as null.
   this.Data = data;
  }
 }

 /// <summary>
 /// Defines the event arguments passed to all event handlers fired by CloudClientAsync
 /// </summary>
 public class CloudClientEventArgs : EventArgs
 {
  /// <summary>
  /// Gets or sets the client generated identity
  /// </summary>
  public string Identity { get; set; }

  /// <summary>Initializes a new instance of the <see cref="CloudClientEventArgs"/> class.</summary>
  /// <param name="identity">The client generated identity.</param>
  public CloudClientEventArgs(string identity)
  {
   // All derived event args pass the identity through here. This lets a handler match a finished
   // call to the request that started it; it may be null.
   Identity = identity;
  }
 }

 #endregion Classes

 }
