using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P45Dialog.xaml
    /// </summary>
    public partial class P45Dialog : Belvovan.IE.BrightPay.Controls.Window
    {
        /// <summary>
        /// The path within the tab control.
        /// </summary>
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register("Path", typeof(string), typeof(P45Dialog));

        /// <summary>
        /// Gets or sets the path within the tab control.
        /// </summary>
        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        /// <summary>
        /// The leave date.
        /// </summary>
        public static readonly DependencyProperty LeaveDateProperty =
            DependencyProperty.Register("LeaveDate", typeof(DateTime?), typeof(P45Dialog));

        /// <summary>
        /// Gets or sets the leave date.
        /// </summary>
        public DateTime? LeaveDate
        {
            get { return (DateTime?)GetValue(LeaveDateProperty); }
            set { SetValue(LeaveDateProperty, value); }
        }

        /// <summary>
        /// Gets the employee.
        /// </summary>
        private Employee Employee
        {
            get { return (Employee)DataContext; }
        }

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the P45Dialog class.
        /// </summary>
        public P45Dialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when this window loads.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unhooked after the first run so that a later Loaded event (the window being
            // reattached) does not reset Path and the scroll positions.
            Loaded -= Window_Loaded;

            // The committed flag decides which view opens: editing the leave date, or producing
            // the file and form.
            if (Employee.IsP45Flagged)
            {
                OnFlagged();
            }
            else
            {
                OnUnflagged();
            }
        }

        /// <summary>
        /// Called when this window is closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void Window_Closing(object sender, CancelEventArgs args)
        {
            // Nothing pending means the window closes without prompting.
            if (!Entities.HasChanges())
            {
                return;
            }

            // Configure a YesNoCancelDialog and show it.
            YesNoCancelDialog dialog = new YesNoCancelDialog
            {
                Title = "BrightPay 2018",
                Message = "Do you want to save changes?",
                Owner = this
            };

            bool? result = dialog.ShowDialog();

            // See which button was pressed.
            if (result.HasValue && result.Value && dialog.YesNoCancelResult != YesNoCancelResult.Cancel)
            {
                if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
                {
                    // The user pressed Save, so save changes.
                    if (!IsValid())
                    {
                        args.Cancel = true;
                        return;
                    }

                    Entities.SaveChanges();
                }
                else if (dialog.YesNoCancelResult == YesNoCancelResult.No)
                {
                    // The user pressed Don't Save, so revert changes.
                    Entities.RevertAllChanges();
                }
            }
            else
            {
                // The user has canceled.
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Called when the PrintCustom command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void PrintCustom_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Belvovan.Windows.Controls.FlowDocumentViewerWindow flowWindow = new Belvovan.Windows.Controls.FlowDocumentViewerWindow(Settings.Default){
                Title = string.Format("P45 - {0} {1}", Employee.Name, Employee.Surname),
                PageSetupHeader = "P45",
                FlowDocument = new P45Document(Employee),
                ExportPath = App.GetExportPath(),
            };

            this.FindWindow<MainWindow>().RegisterChildWindow(flowWindow);
            flowWindow.Show();
        }

        /// <summary>
        /// Called when the Save command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // IsValid is called before the null test, so its message dialogs can show even when no
            // leave date has been entered.
            if (!IsValid() || LeaveDate == null)
            {
                // Validation has failed, so don't proceed.
                return;
            }

            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2018",
                Message = "Are you sure you want to continue?",
                AdditionalInformation = "If you continue, the employee's leave date will be committed, and you will be able to prepare a ROS P45 file and/or print a copy.",
                Owner = this
            };

            bool? result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // No valdation errors.
                Employee.FlagP45(LeaveDate.Value);
                Entities.SaveChanges();
                OnFlagged();
            }
        }

        /// <summary>
        /// Called when the Revert command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void Revert_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Entities.HasChanges())
            {
                // Reverting before Close means Window_Closing then finds no changes and closes
                // without prompting.
                Entities.RevertAllChanges();
            }

            // Close.
            Close();
        }

        /// <summary>
        /// Called when the Undo command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void Undo_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2018",
                Message = "Are you sure you want to remove the leave date and undo the P45?",
                Owner = this
            };

            bool? result = dialog.ShowDialog();
            if (result == false || result == null)
            {
                // User pressed no or cancel.
                return;
            }

            // Undo is persisted immediately, like the commit, so reopening the dialog reflects the
            // unflagged state.
            Employee.UndoP45();
            Entities.SaveChanges();
            OnUnflagged();

            MessageDialog messageDialog = new MessageDialog
            {
                Title = "BrightPay 2018",
                Message = "The P45 has been successfully undone.",
                Owner = this
            };

            messageDialog.ShowDialog();
        }

        /// <summary>
        /// Called when the employee is unflagged.
        /// </summary>
        private void OnUnflagged()
        {
            // The leave date may not fall before the start of the most recently closed payslip's
            // period; with no closed payslip the rule's minimum is left unchanged.
            Payslip payslip = Employee.GetMostRecentlyClosedPayslip();
            if (payslip != null)
            {
                LeaveDateRangeValidationRule.Minimum = payslip.Period.StartDate;
            }

            Path = "Edit";
            // Scrolls every descendant viewer to the top so the edit view starts from its first
            // field.
            foreach (ScrollViewer viewer in this.FindDescendants<ScrollViewer>())
            {
                viewer.ScrollToTop();
            }
        }

        /// <summary>
        /// Switches the view to file and form production once the leave date is committed.
        /// </summary>
        private void OnFlagged()
        {
            Path = "Ros";
        }

        /// <summary>
        /// Called when the Close command is executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        /// <summary>
        /// Called when a tab item is selected.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TabItem_Selected(object sender, RoutedEventArgs args)
        {
            // Save changes.
            if (Entities.HasChanges())
            {
                Entities.SaveChanges();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates this instance.
        /// </summary>
        private bool IsValid()
        {
            // Runs the window's own binding validation first, then the shared employee rules;
            // either failing stops the remaining checks and their dialogs.
            if (!this.Validate(false) || !EmployeeControl.ValidateEmployeeLogic(this, Entities, Employee, true))
            {
                return false;
            }

            // The start-date check reads LeaveDate.Value, so it is skipped when no leave date has
            // been entered. Save_Executed only tests LeaveDate after IsValid returns.
            if (Employee.StartDate != null && LeaveDate != null)
            {
                if (LeaveDate.Value < Employee.StartDate.Value)
                {
                    MessageDialog dialog = new MessageDialog
                    {
                        Message = "The employee's leave date cannot be before the employee's start date.",
                        AdditionalInformation = "Please correct the leave date (or cancel out and corret the start date) before continuing."
                    };
                    dialog.Title = "BrightPay 2018";
                    dialog.Owner = this;
                    dialog.ShowDialog();
                    return false;
                }
            }

            // Without a PPS number the leaver file needs identifying details instead: both of the
            // first two address lines (non-blank) and a date of birth. With any PPS number, even
            // whitespace, this check is skipped.
            if (string.IsNullOrEmpty(Employee.PpsNumber))
            {
                if (string.IsNullOrWhiteSpace(Employee.AddressLine1) || string.IsNullOrWhiteSpace(Employee.AddressLine2) ||
                    Employee.DateOfBirth == null)
                {
                    MessageDialog dialog = new MessageDialog
                    {
                        Message =
                            "Please ensure either (1) the PPS number or (2) the first two lines of the address and a date of birth is correctly set.",
                        AdditionalInformation = "This is mandatory and must be corrected before a ROS P45 file can be prepared."
                    };
                    dialog.Title = "BrightPay 2018";
                    dialog.Owner = this;
                    dialog.ShowDialog();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Called when the create file button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CreateFileButton_Click(object sender, RoutedEventArgs args)
        {
            // The default folder is only created when a C: drive exists; otherwise
            // InitialDirectory is null and the save dialog picks its own starting folder.
            string defaultDirectory = @"C:\ROS\P45";
            if (System.IO.Directory.Exists(@"C:\"))
            {
                if (!System.IO.Directory.Exists(defaultDirectory))
                {
                    System.IO.Directory.CreateDirectory(defaultDirectory);
                }
            }
            else
            {
                defaultDirectory = null;
            }

            SaveFileDialog dialog = new SaveFileDialog
            {
                InitialDirectory = defaultDirectory,
                FileName = (Employee.Name + " " + Employee.Surname).RemoveInvalidFilenameCharacters(""),
                Filter = "ROS P45 Files (*.p45)|*.p45",
                OverwritePrompt = true,
                AddExtension = true
            };

            // ShowDialog returns a nullable bool, so both cancel (false) and null leave without
            // writing a file.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The file is written before its path is stored and saved, so a failure while writing
            // leaves the previous stored location unchanged.
            Employee.SaveP45RosXmlFile(dialog.FileName);
            
            Employee.P45FileLocation = dialog.FileName;
            Entities.SaveChanges();

            YesNoDialog optionsDialog = new YesNoDialog
            {
                Title = "BrightPay 2018",
                Message = "Your ROS P45 file was successfully created.",
                AdditionalInformation = string.Format("It is located at {0}.", Employee.P45FileLocation),
                YesButtonLabel = "Open File Location...", NoButtonLabel = "Close", Owner = this
            };

            // Yes is relabelled "Open File Location...", so true here means the user asked to open
            // the folder.
            if (optionsDialog.ShowDialog() == true)
            {
                OpenFileLocation();
            }
        }

        /// <summary>
        /// Opens the file location.
        /// </summary>
        private void OpenLocationButton_Click(object sender, RoutedEventArgs args)
        {
            OpenFileLocation();
        }

        /// <summary>
        /// Opens the file location.
        /// </summary>
        private void OpenFileLocation()
        {
            try
            {
                // Explorer's /select switch opens the containing folder with the file highlighted;
                // the path is quoted so spaces in it are kept as one argument.
                Process.Start("explorer.exe", string.Format("/select,\"{0}\"", Employee.P45FileLocation));
            }
            catch (Exception)
            {
                MessageDialog messageDialog = new MessageDialog
                {
                    Title = "BrightPay 2018",
                    Message = "There was a problem opening that file location.",
                    AdditionalInformation = "Please ensure that it exists, and is accessible from this machine.",
                    Owner = this
                };

                messageDialog.ShowDialog();
            }
        }

        #endregion

        private void P45Dialog_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marks binding source updates as handled so they do not bubble further up the element
            // tree.
            args.Handled = true;
        }
    }
}
