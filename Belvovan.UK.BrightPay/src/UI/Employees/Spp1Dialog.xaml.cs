/*
 * Lets the user pick a current employee and produce an SPP1 form for them. The constructor
 * prepares an empty, ordered employee list and an Spp1 object that serves as the DataContext, and
 * the Loaded handler populates the list once. On create, validation and the reason check must pass
 * before a print preview is built with Spp1Document and a two-page email attachment is described
 * from the same Spp1 values.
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
    /// Interaction logic for Spp1Dialog.xaml
    /// </summary>
    public partial class Spp1Dialog : Controls.Window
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
        /// Gets or sets the SPP 1.
        /// </summary>
        /// <value>The SPP 1.</value>
        Spp1 Spp1
        {
            get => DataContext as Spp1;
            set => DataContext = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Spp1Dialog"/> class.
        /// </summary>
        /// <param name="employer">The employer.</param>
        /// <param name="employee">The employee.</param>
        public Spp1Dialog( Employer employer, Employee employee )
        {
            // Must exist before InitializeComponent, as this property raises no change
            // notification for bindings set up by the XAML.
            EmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod( EmployeesViewSource, null );

            // Assigning this sets the DataContext, so it too precedes InitializeComponent and
            // carries the passed employer and employee as the starting selection.
            Spp1 = new Spp1()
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
            // Detaches the handler so repeated Loaded events do not add employees twice.
            Loaded -= Window_Loaded;
            // Excludes only employees whose leave date is strictly before UTC today; those with no
            // leave date or leaving today or later are listed.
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

            // When IsNoReason returns true, a message is shown and the method returns without
            // building anything.
            if( Spp1.IsNoReason() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select at least one reason.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            var grouping = Spp1.AsDictionary();
            var window = this.FindWindow<MainWindow>();
            var document = new Spp1Document( Spp1 );
            // Spp1.Employee supplies the recipient options and title, so an employee has to be
            // selected by this point.
            var info = new DocumentInfo( new DocumentSettings( "SPP1", true ), Entities.Employer.GetClientRecipientOptions( Spp1.Employee ) )
            {
                Title = $"{Spp1.Employee.FullName} - SPP1",
                ExportPath = App.GetExportPath( Entities.FilePath, "SPP1" )
            };
            // Both page templates read from the one dictionary built from Spp1.
            info.EmailAttachmentContent = DispatcherClient.EmailPartAttachment.GetFixedDocumentBuilderContent
            (
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SPP1-Page1", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SPP1-Page2", grouping )
            );
            window.RegisterChildWindow( document.PrintPreview( info ) );
        }

        #endregion
    }
}
