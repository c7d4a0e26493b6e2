/*
 * Lets the user pick a current female employee and produce an SMP1 form for them. The constructor
 * builds an empty employee list and an Smp1 object used as the DataContext, and the Loaded handler
 * fills the list once. Clicking create checks validation, that any expected week of childbirth
 * start date is a Sunday, and that a reason is chosen, in that order. It then renders a four-page
 * preview through Smp1Document and describes four matching pages for email.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
    /// Interaction logic for Smp1Dialog.xaml
    /// </summary>
    public partial class Smp1Dialog : Controls.Window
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
        /// Gets or sets the SMP 1.
        /// </summary>
        /// <value>The SMP 1.</value>
        Smp1 Smp1
        {
            get => DataContext as Smp1;
            set => DataContext = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Smp1Dialog"/> class.
        /// </summary>
        /// <param name="employer">The employer.</param>
        /// <param name="employee">The employee.</param>
        public Smp1Dialog( Employer employer, Employee employee )
        {
            // Created before InitializeComponent since bindings made during XAML loading only see
            // a property that already holds its value.
            EmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod( EmployeesViewSource, null );

            Smp1 = new Smp1
            {
                Employer = employer,
                Employee = employee?.Gender == Gender.Female ? employee : null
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
            // Removed first so the employee list is filled only once.
            Loaded -= Window_Loaded;
            // Two conditions must both hold: not already left (no leave date, or one on or after
            // UTC today) and Gender equal to Female.
            foreach( var item in Entities.Employees.Where( e => !( e.LeaveDate != null && e.LeaveDate.Value < DateTimeUtilities.UtcToday ) && e.Gender == Gender.Female ) )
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

            // A null date skips this check; a set date falling on, say, a Monday shows the message
            // and stops before the reason check runs.
            if( Smp1.EwcStartDate.HasValue && Smp1.EwcStartDate.Value.DayOfWeek != DayOfWeek.Sunday )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "The expected week of childbirth start date must be a Sunday.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            // Reached only once the date check has passed; IsNoReason returning true also blocks
            // the document.
            if( Smp1.IsNoReason() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select at least one reason.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            // The same dictionary is passed to all four email page templates.
            var grouping = Smp1.AsDictionary();
            var window = this.FindWindow<MainWindow>();
            var document = new Smp1Document( Smp1 );
            // Smp1.Employee is read for recipient options and the title, so a selection is
            // required by now.
            var info = new DocumentInfo( new DocumentSettings( "SMP1", true ), Entities.Employer.GetClientRecipientOptions( Smp1.Employee ) )
            {
                Title = $"{Smp1.Employee.FullName} - SMP1",
                ExportPath = App.GetExportPath( Entities.FilePath, "SMP1" )
            };
            // Four page keys, matching the four pages Smp1Document renders for the preview.
            info.EmailAttachmentContent = DispatcherClient.EmailPartAttachment.GetFixedDocumentBuilderContent
            (
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SMP1-Page1", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SMP1-Page2", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SMP1-Page3", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SMP1-Page4", grouping )
            );
            window.RegisterChildWindow( document.PrintPreview( info ) );
        }

        #endregion
    }
}
