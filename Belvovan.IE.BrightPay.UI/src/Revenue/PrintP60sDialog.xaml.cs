/*
 * Lists the employees for whom a P60 applies, all checked at first, and prints or previews P60s
 * for the checked ones. The employees are wrapped in Selectable<Employee> inside an
 * ObservableCollection that a CollectionViewSource exposes to the XAML, and GetSelectedEmployees
 * reads the check flags from it. The chosen design template only sets the page orientation here,
 * while the document is built from the employer's stored P60PrintTemplate. When the window loads
 * it records whether the shared Entities context already had pending changes, and it saves on
 * close only if there were none.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Printing;

using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Revenue
{
    /// <summary>
    /// Interaction logic for PrintP60sDialog.xaml
    /// </summary>
    public partial class PrintP60sDialog : Belvovan.IE.BrightPay.Controls.Window
    {
        #region Fields (1) 

        /// <summary>
        /// When true, Window_Closing skips SaveChanges, so this dialog never commits changes that
        /// were pending before it opened.
        /// </summary>
        private bool _alreadyHasChanges;

        #endregion Fields 

        #region Constructors (1) 

        public PrintP60sDialog()
        {
            // Created before InitializeComponent so XAML bindings to EmployeesViewSource find a
            // source; the "Item." prefix aims the ordering at the wrapped Employee through
            // Selectable's Item property.
            this.EmployeesViewSource = new System.Windows.Data.CollectionViewSource { Source = new ObservableCollection<Selectable<Employee>>() };
            App.ApplyEmployeeOrderingMethod(this.EmployeesViewSource, "Item.");

            this.InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (1) 

        public System.Windows.Data.CollectionViewSource EmployeesViewSource { get; set; }

        #endregion Properties 

        #region Methods (9) 

        // Public Methods (1) 

        public IEnumerable<Employee> GetSelectedEmployees()
        {
            // Deferred LINQ: the IsSelected filter runs when the result is enumerated, so it
            // reflects the check boxes at that moment.
            return ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source).Where(e => e.IsSelected).Select(e => e.Item);
        }

        // Non-Public Methods (8) 

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            this.DialogResult = false;
            this.Close();
        }
        internal static List<DesignTemplate> GetDesignTemplates()
        {
            return new List<DesignTemplate>
                    {
                        new DesignTemplate("Revenue", "Revenue - A4 Blank - English", "Prints one P60 per page on blank A4 paper.", "/Resources/Templates/P60/Revenue-PrintPreview.png", false, false),
                        new DesignTemplate("Revenue-Gaeilge", "Revenue - A4 Blank - Gaeilge", "Prints one P60 per page on blank A4 paper.", "/Resources/Templates/P60/Revenue-Gaeilge-PrintPreview.png", false, false)
                    };
        }
        private void PrintButton_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            try
            {
                System.Windows.Controls.PrintDialog dlg = new System.Windows.Controls.PrintDialog();

                dlg.FixPrintTicket();

                // Orientation is set before the dialog is shown, so the user sees it as the
                // default.
                if (((DesignTemplate)this.TemplateComboBox.SelectedItem).IsPrintLandscape)
                {
                    dlg.PrintTicket.PageOrientation = PageOrientation.Landscape;
                }

                if (dlg.ShowDialog() == true)
                {
                    // The dialog closes only after a print is sent, and cancelling the print
                    // dialog leaves it open.
                    P60Document document = new P60Document(this.GetSelectedEmployees().Select(e => e.GetP60()).ToArray(), Entities.Employer.P60PrintTemplate);
                    document.AddAllPages();
                    dlg.PrintDocument(document.GetDocumentPaginator(), "P60s");
                    this.Close();
                }
            }
            catch (System.Printing.PrintSystemException)
            {
                // Only PrintSystemException is caught here, and the dialog stays open for another
                // try.
                new MessageDialog
                {
                    Title = "BrightPay 2018",
                    Message = "A printing error occurred.",
                    AdditionalInformation = "Please ensure your printer is connected and installed with the latest drivers. If you are using Windows XP, please ensure your system is up to date with the latest service pack and system updates (if you are using Windows XP and see this message consistently, try installing the Microsoft XML Paper Specification Essentials Pack).",
                    Owner = this
                }.ShowDialog();
            }
        }

        private void PrintPreviewButton_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            // Preview opens through the main window and leaves this dialog open.
            this.FindWindow<MainWindow>().ShowP60DocumentViewerWindow("P60 Certificates", Entities.Employer.P60PrintTemplate, this.GetSelectedEmployees().Select(e => e.GetP60()).ToArray());
        }

        private void SelectAll_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            foreach (Selectable<Employee> item in (ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source)
            {
                item.IsSelected = true;
            }
        }

        private void SelectNone_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            foreach (Selectable<Employee> item in (ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source)
            {
                item.IsSelected = false;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            if (!this._alreadyHasChanges)
            {
                Entities.SaveChanges();
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs args)
        {
            // Unsubscribed so the setup runs once even if Loaded fires again.
            this.Loaded -= this.Window_Loaded;

            // The snapshot is taken before the Closing handler is attached, so any close after
            // loading uses it.
            this._alreadyHasChanges = Entities.HasChanges();

            this.Closing += this.Window_Closing;

            // ToList loads every employee into memory, so IsP60Applicable runs as C# on objects
            // rather than inside the Entity Framework query.
            foreach (Employee employee in Entities.Employees.ToList().Where(e => e.IsP60Applicable()))
            {
                ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source).Add(new Selectable<Employee>(employee, true));
            }

            this.TemplateComboBox.ItemsSource = GetDesignTemplates();
        }

        #endregion Methods 
    }
}
