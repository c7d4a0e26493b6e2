/*
 * Lets the user pick an export format and, for file formats, a path, then closes with a dialog
 * result that tells the caller whether to go ahead. The caller may set FileName and AppendDateTime
 * before showing it. Each format button sets FileType. The three file formats go through Save,
 * which opens a SaveFileDialog seeded by FormatFileName and writes the chosen path back into
 * FileName. The clipboard choice closes with success at once and leaves FileName as it was.
 */
using System;
using Microsoft.Win32;
using Belvovan.Utilities;
using System.Windows.Input;
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    public partial class ExportDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        #region Constructors

        public  ExportDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The file type to be saved as, eg; "xls", "xps", "clipboard", etc...
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// The name of the file to be exported to.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Whether or not the date is to be appended to the file name.
        /// </summary>
        public bool AppendDateTime { get; set; }

        #endregion

        #region Command Event Handlers

        void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A false result tells the caller that nothing should be exported.
            DialogResult = false;
            Close();
        }

        #endregion

        #region Click Handlers

        void XlsButton_Click(object sender, RoutedEventArgs args)
        {
            FileType = "xls";
            Save("Excel Files (*.xls)|*.xls");
        }

        void CsvButton_Click(object sender, RoutedEventArgs args)
        {
            FileType = "csv";
            Save("CSV Files (*.csv)|*.csv|Text Files (*.csv)|*.csv|All Files (*.*)|*.*");
        }

        void XpsButton_Click(object sender, RoutedEventArgs args)
        {
            FileType = "xps";
            Save("XPS Files (*.xps)|*.xps");
        }

        void ClipboardButton_Click(object sender, RoutedEventArgs args)
        {
            FileType = "clipboard";
            // No path is asked for here, so the caller must check FileType before using FileName.
            DialogResult = true;
            Close();
        }

        #endregion

        #region Private Methods

        void Save(string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = FormatFileName(),
                Filter = filter,
                OverwritePrompt = true,
                AddExtension = true
            };
 
            // Cancelling the save prompt returns without closing, so the user can pick another
            // format or close.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // FileName now holds the full path the user chose, replacing the suggested name it was
            // seeded with.
            FileName = dialog.FileName;
            DialogResult = true;
            Close();
        }

        string FormatFileName()
        {
            DateTime time = DateTime.Now;
            // Month and day are padded to two digits, so month 3 gives 03 and a name of Payroll
            // becomes Payroll, a space, then the year, -03- and the day; a null FileName
            // concatenates as empty.
            return FileUtilities.RemoveInvalidFilenameCharacters((FileName + (AppendDateTime ? string.Format(" {0}-{1}-{2}", time.Year.ToString("#00"), time.Month.ToString("#00"), time.Day.ToString("#00")) : "")), "");
        }

        #endregion
    }
}
