/*
 * Asks the user whether to keep their local employer data or take the newest cloud backup when the
 * two versions conflict. The Loaded handler hooks the shared cloud client's download events.
 * Choosing the latest version starts a download tagged with a GUID unique to this dialog. The
 * event handlers filter on that GUID and move State from Confirm to Downloading, then to
 * Downloaded or Error. A successful download is written to a temporary file, and restoring it is
 * queued to run once the dialog has closed. Closing unhooks the events.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


using Belvovan;
using Belvovan.Windows;

using Belvovan.BrightPay.Cloud;
using Belvovan.BrightPay.Cloud.Client.Async;


namespace Belvovan.BrightPay.Cloud.Wpf
{
  public partial class SessionVersionConflictDialog : Window
  {
    /// <summary>
    /// Defaults to Confirm. Only the three download handlers change it afterwards.
    /// </summary>
    public static readonly DependencyProperty StateProperty = DependencyProperty.Register
    (
      "State",
      typeof(SessionVersionConflictDialogState),
      typeof(SessionVersionConflictDialog),
      new FrameworkPropertyMetadata(SessionVersionConflictDialogState.Confirm)
    );

    /// <summary>
    /// Set only by the failure handler, together with State = Error.
    /// </summary>
    public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register
    (
      "Error",
      typeof(CloudClientError),
      typeof(SessionVersionConflictDialog)
    );

    public SessionVersionConflictDialogState State
    {
      get { return (SessionVersionConflictDialogState)GetValue(StateProperty); }
      set { SetValue(StateProperty, value); }
    }

    public CloudClientError Error
    {
      get { return (CloudClientError)GetValue(ErrorProperty); }
      set { SetValue(ErrorProperty, value); }
    }

    /// <summary>
    /// Returns null whenever DataContext holds anything other than a CloudEmployer.
    /// </summary>
    public CloudEmployer Employer
    {
      get { return DataContext as CloudEmployer; }
    }

    public Backup Backup { get; set; }

    /// <summary>
    /// Set only by the "use my version" command, so the caller can tell that choice apart from a
    /// restore, since both end with DialogResult true.
    /// </summary>
    public bool UseLocalVersion { get; set; }


    public SessionVersionConflictDialog
    (
      CloudEmployer employer,
      Backup        backup,
      string        employerFilePath
    )
    {
      DataContext       = employer;
      Backup            = backup;
      _employerFileName = Path.GetFileNameWithoutExtension(employerFilePath);

      State = SessionVersionConflictDialogState.Confirm;

      _client = ((IApplicationWithCloudClient)Application.Current).CloudClient;

      // When nobody is signed in, the dialog closes itself and InitializeComponent is skipped.
      if (!_client.IsSignedIn)
      {
        Close();
        return;
      }

      InitializeComponent();
    }

    #region Command implementations...

    private void CloudUseLatestVersion_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      DownloadBackup();
    }

    private void CloudUseMyVersion_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      UseLocalVersion = true;
      DialogResult    = true;

      Close();
    }

    private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      DialogResult = false;
      Close();
    }

    #endregion

    #region Event implementations...

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
    {
      // The null check means the unsubscriptions run at most once, even if Closing is raised
      // again.
      if (_client != null)
      {
        _client.DownloadingBackup    -= _client_DownloadingBackup;
        _client.DownloadedBackup     -= _client_DownloadedBackup;
        _client.DownloadBackupFailed -= _client_DownloadBackupFailed;
        _client = null;
      }
    }

    private void _client_DownloadBackupFailed(object sender, CloudClientErrorEventArgs args)
    {
      // The client is shared, so events from downloads started elsewhere are ignored by comparing
      // the request's identity with this dialog's GUID.
      if (args.Identity != _guid) return;

      State = SessionVersionConflictDialogState.Error;
      Error = args.Error;
    }

    private void _client_DownloadedBackup(object sender, DownloadedBackupEventArgs args)
    {
      if (args.Identity != _guid) return;

      State = SessionVersionConflictDialogState.Downloaded;
      _data = args.Data;

      string temporaryDataPath;
      try
      {
        // Create a temporary file.
        temporaryDataPath = Path.GetTempFileName();

        // Copy the downloaded data to the temporary file.
        File.WriteAllBytes(temporaryDataPath, _data);

        // Restore the cloud's file timestamps.
        _client.SetFileTimeForRestoredBackup(Employer, _guid);
      }
      catch
      {
        // Show an error dialog...
        var dialog = new MessageDialog
        {
          Title              = ((IApplicationWithCloudClient)Application.Current).CloudDialogTitle,
          Message            = "An error occurred updating your employer data.",
          AdditionalInformation = "Your data has not been modified.",
          Owner              = this
        };

        // On this path DialogResult is never set, so the dialog stays open with State Downloaded.
        dialog.ShowDialog();

        return;
      }

      // Background priority lets the DialogResult assignment below run first, and that assignment
      // closes the modal dialog.
      Dispatcher.BeginInvoke (DispatcherPriority.Background, new Action (() => 
      {
        // ... and then after this window has closed, restore the downloaded backup.
        ((IApplicationWithCloudClient)Application.Current).CloudRestoreBackup(Employer.CloudId, _employerFileName, temporaryDataPath);
      }));

      // Setting DialogResult on a modal window closes it, which raises Window_Closing and unhooks
      // the client events.
      DialogResult = true;
    }

    private void _client_DownloadingBackup(object sender, CloudClientEventArgs args)
    {
      if (args.Identity != _guid) return;

      State = SessionVersionConflictDialogState.Downloading;
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Removing this handler means the events are hooked only once, even if Loaded is raised
      // again.
      Loaded -= Window_Loaded;

      _client.DownloadingBackup    += _client_DownloadingBackup;
      _client.DownloadedBackup     += _client_DownloadedBackup;
      _client.DownloadBackupFailed += _client_DownloadBackupFailed;
    }

    #endregion

    /// <summary>
    /// Shows the dialog with a sample backup record and file name.
    /// </summary>
    public static void TestMe(CloudEmployer cloudEmployer)
    {
      var dialog = new SessionVersionConflictDialog(cloudEmployer, new Backup(Guid.NewGuid().ToString(), DateTime.Now, "jane.doe@mail.example", "Jane Doe", "Month 1"), "employer.bpie20")
      {
      };

      dialog.ShowDialog();
    }

    private void DownloadBackup()
    {
      // The GUID identifies this request, so only this dialog's handlers react to its events.
      _client.DownloadMostRecentBackup(Employer, _guid);
    }

    private CloudClient _client;
    private readonly string _employerFileName;
    /// <summary>
    /// A new GUID per dialog instance keeps the events of two open dialogs apart.
    /// </summary>
    private readonly string _guid = Guid.NewGuid().ToString();

    private byte[] _data;
  }

}
