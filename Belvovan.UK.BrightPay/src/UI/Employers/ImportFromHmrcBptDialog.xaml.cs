/*
 * Runs a two-step import of employers from a file. On load it builds an importer for the file
 * path, makes it the DataContext and asks it for employers. A lone employer is imported at once;
 * otherwise every employer is listed, pre-selected, for the user to pick. Step starts at 1 and
 * becomes 2 once an import begins. The importer's FileImported, Cancelled and Failed events are
 * handled through Dispatcher.Invoke, and Window_Closed detaches those handlers and clears
 * DataContext.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employers
{
  /// <summary>
  /// Interaction logic for ImportFromHmrcBptDialog.xaml
  /// </summary>
  public partial class ImportFromHmrcBptDialog : Window
  {
    /// <summary>
    /// Set once in the constructor and read only by Window_Loaded, which checks the file exists and
    /// hands both values to the importer.
    /// </summary>
    private readonly string _filePath;
    private readonly bool _importYearToDateTotals;

    /// <summary>
    /// Defaults to 1 and is set to 2 just before ImportEmployers is called, whether automatically
    /// for a single employer or from ImportSelectedButton_Click.
    /// </summary>
    public static readonly DependencyProperty StepProperty =
      DependencyProperty.Register("Step", typeof(int), typeof(ImportFromHmrcBptDialog), new PropertyMetadata(1));

    /// <summary>
    /// Reads DataContext each time, so it is null before Window_Loaded sets it and after
    /// Window_Closed clears it.
    /// </summary>
    private IHmrcBasicToolsImporter Importer => DataContext as IHmrcBasicToolsImporter;

    public ObservableCollection<Selectable<HmrcBasicToolsEmployer>> Employers { get; set; }

    public int Step
    {
      get => (int) GetValue(StepProperty);
      set => SetValue(StepProperty, value);
    }

    public ImportFromHmrcBptDialog(string filePath, bool importYearToDateTotals)
    {
      _filePath = filePath;
      _importYearToDateTotals = importYearToDateTotals;
      Employers = new ObservableCollection<Selectable<HmrcBasicToolsEmployer>>();

      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
      // Unsubscribes itself so the setup below runs only once even if Loaded is raised again.
      Loaded -= Window_Loaded;

      // A missing file closes the dialog before any importer exists, so Window_Closed finds
      // Importer null and returns early.
      if (!System.IO.File.Exists(_filePath))
      {
        Close();
        return;
      }

      var importer = HmrcBasicToolsImporter.Get(_filePath, App.GetDataPath(), _importYearToDateTotals);
      importer.FileImported += Importer_FileImported;
      importer.Cancelled += Importer_Cancelled;
      importer.Failed += Importer_Failed;
      DataContext = importer;

      // Must follow the DataContext assignment, because Importer reads DataContext; it fills
      // ImportableEmployers, which is read next.
      Importer.GetEmployers();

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
          Employers.Add(new Selectable<HmrcBasicToolsEmployer>(employer, true));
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

      importer.FileImported -= Importer_FileImported;
      importer.Cancelled -= Importer_Cancelled;
      importer.Failed -= Importer_Failed;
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
      // A parameter that is not a string becomes null and is ignored.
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
        // Only the ticked entries are unwrapped from their Selectable wrappers and passed on as a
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

    private void Importer_FileImported(object sender, BrightPayImportEventArgs args)
    {
      // Dispatcher.Invoke runs the recent-file update on the window's thread, whichever thread
      // raised the event.
      Dispatcher.Invoke(new Action(() =>
        ((App)Application.Current).AddRecentFile(args.FilePath)));
    }

    private void Importer_Cancelled(object sender, EventArgs args)
    {
      Dispatcher.Invoke(new Action(() =>
      {
        DialogResult = false;
        Close();
      }));
    }

    private void Importer_Failed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs args)
    {
      Dispatcher.Invoke(new Action(() =>
      {
        // The error text is shown in a message owned by this window, then the dialog closes with
        // DialogResult left unset.
        var dialog = new MessageDialog { Title = "Import", Message = args.Error.Message, Owner = this };
        dialog.ShowDialog();
        Close();
      }));
    }
  }
}
