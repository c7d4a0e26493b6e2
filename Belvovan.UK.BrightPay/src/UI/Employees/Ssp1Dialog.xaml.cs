/*
 * Lets the user pick a current employee and produce an SSP1 form for them. The constructor creates
 * an empty employee list and an Ssp1 object set as DataContext, and the Loaded handler fills the
 * list once. Clicking create runs four gates in order: validation, a checked radio button in the
 * medical information panel, a checked radio button in the SSP paid panel, and at least one
 * reason. Only then are a preview built through Ssp1Document and a five-page email attachment
 * described from the same Ssp1 values.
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
    /// Interaction logic for Ssp1Dialog.xaml
    /// </summary>
    public partial class Ssp1Dialog : Controls.Window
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
        /// Gets or sets the SSP 1.
        /// </summary>
        /// <value>The SSP 1.</value>
        Ssp1 Ssp1
        {
            get => DataContext as Ssp1;
            set => DataContext = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Ssp1Dialog"/> class.
        /// </summary>
        /// <param name="employer">The employer.</param>
        /// <param name="employee">The employee.</param>
        public Ssp1Dialog( Employer employer, Employee employee )
        {
            // Set before InitializeComponent because bindings made while the XAML loads cannot see
            // a later assignment to this plain property.
            EmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod( EmployeesViewSource, null );

            // Becomes the DataContext ahead of the XAML so controls bind to it immediately; unlike
            // the SMP1 dialog, any employee is accepted here.
            Ssp1 = new Ssp1()
            {
                Employer = employer,
                Employee = employee,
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
            // Detaching first means the list is built only once.
            Loaded -= Window_Loaded;
            // An employee is listed unless their leave date is strictly before UTC today.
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

            // Whether medical information is enclosed is answered by radio buttons in this panel;
            // IsChecked of null counts as unchecked, and any one checked button passes.
            if( !_isMedicalInformationEnclosedPanel.FindDescendants<RadioButton>( e => e.IsChecked.GetValueOrDefault() ).Any() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select whether medical information is enclosed.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            // Same test for the SSP paid panel, checked only after the medical panel passes, so
            // the user meets one message at a time.
            if( !_isSspPaidPanel.FindDescendants<RadioButton>( e => e.IsChecked.GetValueOrDefault() ).Any() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select whether you have been paying the employee SSP.",
                    Owner = this
                }.ShowDialog();

                return;
            }
            
            // The reason check comes last, after both radio panels.
            if( Ssp1.IsNoReason() )
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select at least one reason.",
                    Owner = this
                }.ShowDialog();

                return;
            }

            var grouping = Ssp1.AsDictionary();
            var window = this.FindWindow<MainWindow>();
            var document = new Ssp1Document( Ssp1 );
            // Ssp1.Employee is used for recipient options and the title, so it must be set by now.
            var info = new DocumentInfo( new DocumentSettings( "SSP1", true ), Entities.Employer.GetClientRecipientOptions( Ssp1.Employee ) )
            {
                Title = $"{Ssp1.Employee.FullName} - SSP1",
                ExportPath = App.GetExportPath( Entities.FilePath, "SSP1" )
            };
            // Five page template keys, each paired with the same dictionary of Ssp1 values.
            info.EmailAttachmentContent = DispatcherClient.EmailPartAttachment.GetFixedDocumentBuilderContent
            (
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SSP1-Page1", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SSP1-Page2", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SSP1-Page3", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SSP1-Page4", grouping ),
                new Tuple<string, Dictionary<string, object>>( "UK-HMRC-SSP1-Page5", grouping )
            );
            window.RegisterChildWindow( document.PrintPreview( info ) );
        }

        #endregion
    }
}
