/*
 * Lets the user pick a current employee and produce an SAP1 form for them. The constructor creates
 * an empty employee list and a Sap1 object that becomes the window's DataContext, and the Loaded
 * handler fills the list once from the window's entities. Clicking create runs validation and a
 * reason check, then builds both a print preview and the email attachment content from the same
 * Sap1 object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using DispatcherClient = Belvovan.Utilities.DispatcherClient;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for Sap1Dialog.xaml
    /// </summary>
    public partial class Sap1Dialog : Controls.Window
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the employees view source.
        /// </summary>
        /// <value>The employees view source.</value>
        public CollectionViewSource EmployeesViewSource { get; set; }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets or sets the SAP 1.
        /// </summary>
        /// <value>The SAP 1.</value>
        Sap1 Sap1
        {
            get => DataContext as Sap1;
            set => DataContext = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Sap1Dialog"/> class.
        /// </summary>
        /// <param name="employer">The employer</param>
        /// <param name="employee">The employee</param>
        public Sap1Dialog( Employer employer, Employee employee )
        {
            // Assigned before InitializeComponent because it is a plain property with no change
            // notification, so bindings made while the XAML loads only see it if it already
            // exists; the collection starts empty and is filled in Window_Loaded.
            EmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod( EmployeesViewSource, null );

            // Set as DataContext before the XAML loads, so bindings resolve against this object
            // from the start with the passed employer and employee preselected.
            Sap1 = new Sap1()
            {
                Employer = employer,
                Employee = employee
            };

            InitializeComponent();
        }

        #endregion

        #region Member methods

        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        private void Window_Loaded( object sender, RoutedEventArgs args )
        {
            // Unsubscribes first so the list is filled only once even if Loaded is raised again.
            Loaded -= Window_Loaded;
            // Keeps employees with no leave date or a leave date on or after today (UTC): one who
            // left yesterday is dropped, one leaving today stays, because the comparison is
            // strict.
            foreach( var item in Entities.Employees.Where( e => !( e.LeaveDate != null && e.LeaveDate.Value < DateTimeUtilities.UtcToday ) ) )
            {
                ( ( ObservableCollection<Employee> )EmployeesViewSource.Source ).Add( item );
            }
        }

        /// <summary>
        /// Handles the Click event of the CreateDocumentButton control.
        /// </summary>
        private void CreateDocumentButton_Click( object sender, RoutedEventArgs args )
        {
            if( !this.Validate() )
                return;

            // Passing validation is not enough; when IsNoReason returns true the user is told to
            // pick a reason and no document is made.
            if( Sap1.IsNoReason() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select at least one reason.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            // One dictionary of the form's values is shared by every page entry of the email
            // attachment below.
            var grouping = Sap1.AsDictionary();
            var window = this.FindWindow<MainWindow>();
            var document = new Sap1Document( Sap1 );
            // Sap1.Employee is dereferenced here for the recipient options and the title, so an
            // employee must be selected by this point.
            var info = new DocumentInfo( new DocumentSettings( "SAP1", true ), Entities.Employer.GetClientRecipientOptions( Sap1.Employee ) )
            {
                Title = $"{Sap1.Employee.FullName} - SAP1",
                ExportPath = App.GetExportPath( Entities.FilePath, "SAP1" )
            };
            // The emailed copy is described apart from the preview: each tuple pairs a page
            // template key with the same value dictionary, two pages for SAP1.
            info.EmailAttachmentContent = DispatcherClient.EmailPartAttachment.GetFixedDocumentBuilderContent
            (
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SAP1-Page1", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SAP1-Page2", grouping )
            );
            // The preview window is registered with the main window, not with this dialog.
            window.RegisterChildWindow( document.PrintPreview( info ) );
        }

        #endregion
    }
}
