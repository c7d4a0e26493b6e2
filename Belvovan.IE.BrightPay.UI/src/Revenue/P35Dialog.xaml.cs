/*
 * A WPF dialog for an employer's P35 return: it writes a ROS P35 file through a save-file dialog,
 * records where the file went and can show that file in Explorer. The employer comes from
 * DataContext, and edits are tracked, saved or reverted through Entities. On closing with unsaved
 * changes, Yes saves only if validation passes, No reverts, and Cancel or dismissing the prompt
 * keeps the window open.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightPay.UI.Revenue
{
  /// <summary>
  /// Interaction logic for P35Dialog.xaml
  /// </summary>
  public partial class P35Dialog
  {
    public bool IsAmendedP35
    {
      get => (bool)GetValue(IsAmendedP35Property);
      set => SetValue(IsAmendedP35Property, value);
    }

    /// <summary>
    /// Assumes DataContext holds an Employer before any button handler runs.
    /// </summary>
    private Employer Employer => (Employer)DataContext;

    public P35Dialog()
    {
      InitializeComponent();
    }

    private void Window_Closing(object sender, CancelEventArgs args)
    {
      if (!Entities.HasChanges()) return;

      var confirmation = new YesNoCancelDialog { Title = "BrightPay 2018", Message = "Do you want to save changes?", Owner = this };

      bool? result = confirmation.ShowDialog();

      // A close is allowed only when the prompt returns true with Yes or No; any other outcome
      // cancels it.
      if (result.HasValue && result.Value && confirmation.YesNoCancelResult != YesNoCancelResult.Cancel)
      {
        if (confirmation.YesNoCancelResult == YesNoCancelResult.Yes)
        {
          // Invalid input keeps the window open so it can be corrected instead of being saved.
          if (!IsValid())
          {
            args.Cancel = true;
            return;
          }

          Entities.SaveChanges();
        }
        else if (confirmation.YesNoCancelResult == YesNoCancelResult.No)
        {
          Entities.RevertAllChanges();
        }
      }
      else
      {
        args.Cancel = true;
      }
    }

    private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      Close();
    }

    private bool IsValid()
    {
      if (!this.Validate(false)) return false;

      return true;
    }

    private void CreateFileButton_Click(object sender, RoutedEventArgs args)
    {
      // Default folder, created on demand; if C:\ is absent the null lets the save dialog pick its
      // own start folder.
      string folder = @"C:\ROS\P35L";

      if (Directory.Exists(@"C:\"))
      {
        if (!Directory.Exists(folder))
        {
          Directory.CreateDirectory(folder);
        }
      }
      else folder = null;

      var dialog = new SaveFileDialog()
      {
        InitialDirectory = folder,
        FileName = FileUtilities.RemoveInvalidFilenameCharacters($"{Employer.Name} ({Employer.EmployerRegistrationNumber})", ""),
        Filter = "ROS P35 Files (*.p35)|*.p35",
        OverwritePrompt = true,
        AddExtension = true
      };

      bool? result = dialog.ShowDialog();

      if (result != true) return;

      // The file is written first, so if writing throws, no location is recorded or saved.
      Employer.SaveP35RosXmlFile(Entities, dialog.FileName, IsAmendedP35);
      Employer.P35FileLocation = dialog.FileName;

      // Persists the new P35FileLocation so it is kept for later use.
      Entities.SaveChanges();

      var openLocation = new YesNoDialog
      {
        Title = "BrightPay 2018",
        Message = "Your ROS P35 file was successfully created.",
        AdditionalInformation = $"It is located at {Employer.P35FileLocation}.",
        YesButtonLabel = "Open File Location...",
        NoButtonLabel = "Close",
        Owner = GetWindow(this)
      };

      result = openLocation.ShowDialog();

      if (result == true)
      {
        OpenFileLocation(Employer.P35FileLocation);
      }
    }

    private void OpenLocationButton_Click(object sender, RoutedEventArgs args)
    {
      OpenFileLocation(Employer.P35FileLocation);
    }

    private void OpenFileLocation(string location)
    {
      try
      {
        // "/select," opens Explorer with the file highlighted; the quotes keep paths containing
        // spaces intact.
        Process.Start("explorer.exe", $"/select,\"{location}\"");
      }
      catch (System.Exception)
      {
        var messageDialog = new MessageDialog
        {
          Title = "BrightPay 2018",
          Message = "There was a problem opening that file location.",
          AdditionalInformation = "Please ensure that it exists, and is accessible from this machine.",
          Owner = GetWindow(this)
        };

        messageDialog.ShowDialog();
      }
    }

    /// <summary>
    /// Registered without metadata, so the default is false.
    /// </summary>
    public static readonly DependencyProperty IsAmendedP35Property = DependencyProperty.Register(
      "IsAmendedP35", typeof(bool), typeof(P35Dialog));
  }
}
