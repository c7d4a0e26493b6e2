/*
 * Runs a two-step import of employers from a database file through a QtacImporter. The importer is
 * created on load, made the DataContext and asked for employers. A lone employer is imported at
 * once; otherwise every employer is listed, pre-selected, for the user to choose from. The
 * importer reports back through delegate properties rather than events. Its callbacks marshal onto
 * the window's thread with Dispatcher.Invoke, and Window_Closed clears them and DataContext.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Importing;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employers
{
  /// <summary>
  /// Interaction logic for ImportFromQtacDialog.xaml
  /// </summary>
  public partial class ImportFromQtacDialog : Window
  {
    private readonly string _filePath;
    private readonly bool _importYearToDateTotals;

    public static readonly DependencyProperty StepProperty =
      DependencyProperty.Register("Step", typeof(int), typeof(ImportFromQtacDialog), new PropertyMetadata(1));

    /// <summary>
    /// Reads DataContext each time, so it turns null as soon as Window_Closed clears DataContext,
    /// even partway through Window_Loaded.
    /// </summary>
    private QtacImporter Importer => DataContext as QtacImporter;

    public ObservableCollection<Selectable<QtacEmployer>> Employers { get; set; }

    public int Step
    {
      get => (int) GetValue(StepProperty);
      set => SetValue(StepProperty, value);
    }

    /// <summary>
    /// The importMidyearTotals argument is stored as _importYearToDateTotals and passed unchanged
    /// to the importer constructor.
    /// </summary>
    public ImportFromQtacDialog(string filePath, bool importMidyearTotals)
    {
      _filePath = filePath;
      _importYearToDateTotals = importMidyearTotals;
      Employers = new ObservableCollection<Selectable<QtacEmployer>>();

      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Unsubscribes itself so the setup runs only once even if Loaded is raised again.
      Loaded -= Window_Loaded;

      // A missing file closes the dialog before an importer exists, so Window_Closed returns
      // early.
      if (!System.IO.File.Exists(_filePath))
      {
        Close();
        return;
      }

      var importer = new QtacImporter(_filePath, App.GetDataPath(), _importYearToDateTotals);
      // Progress reports are given an empty handler and ignored by this dialog.
      importer.OnProgress = progress => { };
      // These are plain delegate properties, so Window_Closed detaches them by assigning null.
      importer.OnFileImported = Importer_FileImported;
      importer.OnCancelled = Importer_Cancelled;
      importer.OnFailed = Importer_Failed;
      DataContext = importer;

      Importer.GetEmployers();

      // A database that cannot be opened has been reported, and the dialog closed, by Importer_Failed.
      if (Importer == null)
      {
        return;
      }

      // Exactly one employer skips the selection page; zero or several employers are each added
      // ticked, so zero leaves an empty list on step 1.
      if (Importer.ImportableEmployers.Count == 1)
      {
        Step = 2;
        Importer.ImportEmployers(Importer.ImportableEmployers);
      }
      else
      {
        foreach (var employer in Importer.ImportableEmployers)
        {
          Employers.Add(new Selectable<QtacEmployer>(employer, true));
        }
      }
    }

    private void Window_Closed(object sender, EventArgs args)
    {
      var importer = Importer;

      if (importer == null)
      {
        return;
      }

      // OnProgress stays assigned; only the three callbacks that reach the window or the
      // application are cleared.
      importer.OnFileImported = null;
      importer.OnCancelled = null;
      importer.OnFailed = null;
      DataContext = null;
    }

    private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      foreach (var employer in Employers)
      {
        employer.IsSelected = true;
      }
    }

    private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      foreach (var employer in Employers)
      {
        employer.IsSelected = false;
      }
    }

    private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      var url = args.Parameter as string;

      if (string.IsNullOrEmpty(url))
      {
        return;
      }

      try
      {
        Process.Start(new ProcessStartInfo { FileName = url, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
      }
      catch (Exception)
      {
      }
    }

    private void ImportSelectedButton_Click(object sender, RoutedEventArgs args)
    {
      // At least one ticked employer is required; otherwise a message is shown and Step stays at
      // 1.
      if (!Employers.Any(e => e.IsSelected))
      {
        var dialog = new MessageDialog
        {
          Title = "BrightPay 2017/18",
          Message = "Please select at least one employer to import.",
        };

        dialog.ShowDialog();
      }
      else
      {
        Step = 2;
        // Only ticked entries are unwrapped from their Selectable wrappers and passed on as a
        // list.
        Importer.ImportEmployers(Employers.Where(e => e.IsSelected).Select(e => e.Item).ToList());
      }
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
      // When Cancel returns false the dialog closes here; when it returns true the dialog closes
      // later through Importer_Cancelled, which sets DialogResult to false.
      if (!Importer.Cancel())
      {
        Close();
      }
    }

    private void CloseButton_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = true;
      Close();
    }

    private void Importer_FileImported(string filePath)
    {
      // Dispatcher.Invoke runs the recent-file update on the window's thread, whichever thread
      // invoked the callback.
      Dispatcher.Invoke(new Action(() =>
        ((App) Application.Current).AddRecentFile(filePath)));
    }

    private void Importer_Cancelled()
    {
      Dispatcher.Invoke(new Action(() =>
      {
        DialogResult = false;
        Close();
      }));
    }

    private void Importer_Failed(string message)
    {
      Dispatcher.Invoke(new Action(() =>
      {
        // The message string is shown as given, owned by this window, then the dialog closes with
        // DialogResult left unset.
        var dialog = new MessageDialog { Title = "Import", Message = message, Owner = this };
        dialog.ShowDialog();
        Close();
      }));
    }
  }
}
