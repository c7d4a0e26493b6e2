/*
 * Shows a log string and handles print, export and copy commands for it. Each command is enabled
 * only while the log is non-empty. Printing reads the orientation, page size and margins from the
 * settings store under keys built from a prefix. It lays the log out in a monospaced FlowDocument,
 * writes that document to a temporary XPS file and prints the file. Export writes UTF-8 text and
 * can reveal the saved file in Explorer. Copy places the text on the clipboard and confirms with a
 * message dialog.
 */
using System;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using Belvovan.Utilities;
using PageOrientation = System.Printing.PageOrientation;
using TextBox = System.Windows.Controls.TextBox;

namespace Belvovan.Windows
{
	/// <summary>
	/// Interaction logic for LogDialog.xaml
	/// </summary>
	public partial class LogDialog : Dialog, IComponentConnector
	{
		/// <summary>
		/// Print keys are read as the prefix plus a fixed name, so a prefix of "Log" reads
		/// "LogPrintIsLandscape". These entries must exist and hold a bool or a double, or the
		/// unboxing casts throw.
		/// </summary>
		private readonly ApplicationSettingsBase _settings;
		private readonly string _settingsKeyPrefix;
		/// <summary>
		/// Used as the starting folder and suggested file name in the export save dialog.
		/// </summary>
		private readonly string _defaultExportPath;
		private readonly string _defaultExportFileName;

		public static readonly DependencyProperty LogProperty = DependencyProperty.Register(nameof(Log), typeof(string), typeof(LogDialog), null);

		public string Log
		{
			get => (string)GetValue(LogProperty);
			set => SetValue(LogProperty, value);
		}

		public LogDialog(ApplicationSettingsBase settings, string settingsKeyPrefix, string defaultExportPath, string defaultExportFileName)
		{
			_settings = settings;
			_settingsKeyPrefix = settingsKeyPrefix;
			_defaultExportPath = defaultExportPath;
			_defaultExportFileName = defaultExportFileName;
			InitializeComponent();
		}

		private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Marking the command handled stops it from routing further up the element tree.
			args.Handled = true;

			PrintDialog printDialog = new PrintDialog();
			printDialog.FixPrintTicket();
			// The orientation is set on the ticket before the dialog opens, so the user sees it
			// preselected.
			printDialog.PrintTicket.PageOrientation = ((bool)_settings[_settingsKeyPrefix + "PrintIsLandscape"]) 
				? PageOrientation.Landscape 
				: PageOrientation.Portrait;

			if (printDialog.ShowDialog() != true)
				return;

			// Create a flow document to print
			FlowDocument flowDocument = new FlowDocument
			{
				PageWidth = ((double)_settings[_settingsKeyPrefix + "PrintPageWidth"]).ConvertToPixels(96, MeasurementUnit.Inch),
				PageHeight = ((double)_settings[_settingsKeyPrefix + "PrintPageHeight"]).ConvertToPixels(96, MeasurementUnit.Inch),
				PagePadding = new Thickness(
					((double)_settings[_settingsKeyPrefix + "PrintLeftMargin"]).ConvertToPixels(96, MeasurementUnit.Inch),
					((double)_settings[_settingsKeyPrefix + "PrintTopMargin"]).ConvertToPixels(96, MeasurementUnit.Inch),
					((double)_settings[_settingsKeyPrefix + "PrintRightMargin"]).ConvertToPixels(96, MeasurementUnit.Inch),
					((double)_settings[_settingsKeyPrefix + "PrintBottomMargin"]).ConvertToPixels(96, MeasurementUnit.Inch))
			};
			// A FlowDocument splits its text into several columns by default, so the column width
			// is set to the printable width to keep one column. For example, a page 816 wide with
			// margins of 48 on each side gives a column width of 720.
			flowDocument.ColumnWidth = flowDocument.PageWidth - flowDocument.PagePadding.Left - flowDocument.PagePadding.Right;

			Paragraph paragraph = new Paragraph
			{
				TextAlignment = TextAlignment.Left,
				FontFamily = new FontFamily("Courier New"),
				FontStyle = FontStyles.Normal,
				FontSize = 12
			};
			flowDocument.Blocks.Add(paragraph);
			paragraph.Inlines.Add(Log);

			// Create a temporary file for XpsDocument
			string tempDocumentPath = Path.GetTempFileName();
			// GetTempFileName creates an empty file at the path, and it is removed so the XPS
			// package is created new there. A failed delete is ignored.
			if (File.Exists(tempDocumentPath))
				try { File.Delete(tempDocumentPath); }
				catch { }

			using (XpsDocument xpsDocument = new XpsDocument(tempDocumentPath, FileAccess.ReadWrite))
			{
				// Write the flow document to the XpsDocument
				XpsDocumentWriter xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
				// The flow content is paginated into fixed pages in the XPS file. Those pages are
				// then sent to the printer chosen in the dialog, with the window title as the job
				// name.
				xpsDocumentWriter.Write(((IDocumentPaginatorSource)flowDocument).DocumentPaginator);

				// Print the XPS document with the printer
				printDialog.PrintDocument(xpsDocument.GetFixedDocumentSequence().DocumentPaginator, this.Title);

				// Close the XpsDocument
				xpsDocument.Close();
			}

			// Clean up the temporary file
			if (File.Exists(tempDocumentPath))
				try { File.Delete(tempDocumentPath); }
				catch { }
		}

		private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			args.Handled = true;

			SaveFileDialog saveFileDialog = new SaveFileDialog
			{
				InitialDirectory = _defaultExportPath,
				FileName = _defaultExportFileName,
				Filter = $"{"Text Files (*.txt)"}|*.txt|{"All Files (*.*)"}|*.*",
				OverwritePrompt = true,
				AddExtension = true
			};
			// If the user cancels the save dialog, nothing is written.
			if (saveFileDialog.ShowDialog() != true)
				return;

			try
			{
				// Encoding.UTF8 makes WriteAllText write a byte-order mark before the text.
				File.WriteAllText(saveFileDialog.FileName, Log, Encoding.UTF8);
				// ShowDialog returns true only when the "Open File Location..." button is chosen.
				// Explorer's /select switch then opens the folder with the file highlighted.
				if ((bool?)new YesNoDialog { Title = this.Title, Message = "The log was successfully saved.", YesButtonLabel = "Open File Location...", NoButtonLabel = "Close", Owner = this }.ShowDialog() == true)
				{
					try { Process.Start("explorer.exe", $"/select,\"{saveFileDialog.FileName}\""); }
					catch { }
				}
			}
			catch
			{
				// Any exception inside the try, whether from the write or from the follow-up
				// dialog, ends here and is reported with this message.
				new MessageDialog { Title = Title, Message = $"There was an error saving the log to the file '{saveFileDialog.FileName}'.", AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions." }.ShowDialog();
			}
		}

		private void Copy_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			args.Handled = true;
			// Command_CanExecute keeps this from running while the log is null or empty.
			Clipboard.SetText(Log);
			(new MessageDialog { Title = this.Title, Message = "The log text has been successfully copied to the clipboard." }).ShowDialog();
		}

		/// <summary>
		/// A single CanExecute handler serves all three commands, so they enable and disable
		/// together as the log changes.
		/// </summary>
		private void Command_CanExecute(object sender, CanExecuteRoutedEventArgs args) => args.CanExecute = !String.IsNullOrEmpty(Log);

		public void ToggleTextWrapping()
		{
			// Any wrapping mode other than WrapWithOverflow, including Wrap, switches to
			// WrapWithOverflow. WrapWithOverflow switches back to NoWrap.
			if (_logTextBox.TextWrapping != TextWrapping.WrapWithOverflow)
				 _logTextBox.TextWrapping = TextWrapping.WrapWithOverflow;
			else _logTextBox.TextWrapping = TextWrapping.NoWrap;
		}
	}
}
