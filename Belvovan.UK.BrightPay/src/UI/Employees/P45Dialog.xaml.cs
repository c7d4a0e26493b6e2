/*
 * Shows an employee's P45 options and opens a document viewer for the P45 parts that are selected.
 * The part choices are read from the employer, and every close saves all pending changes,
 * including those choices.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P45Dialog.xaml
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public partial class P45Dialog
    {
        /// <summary>
        /// A direct cast, so a data context that is not an Employee throws on first use.
        /// </summary>
        private Employee Employee => (Employee)DataContext;

        public P45Dialog()
        {
            InitializeComponent();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        private void CreateDocumentButton_Click(object sender, RoutedEventArgs args)
        {
            // Creation is refused with a message unless at least one of the four parts is
            // included.
            if (!Entities.Employer.P45IsPart1Included && !Entities.Employer.P45IsPart1AIncluded && !Entities.Employer.P45IsPart2Included && !Entities.Employer.P45IsPart3Included)
            {
                MessageDialog messageDialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "Please select at least one P45 part to include.",
                    Owner = this
                };

                messageDialog.ShowDialog();

                return;
            }

            // The viewer is opened through the main window, given a title built from the employee
            // and employer names, the employer's template, and a one-element array of the
            // employee's P45 values.
            this.FindWindow<MainWindow>().ShowP45DocumentViewerWindow($"{Employee.Name} {Employee.Surname} - P45 Details of Employee Leaving Work - {Entities.Employer.Name}", Entities.Employer.P45PrintTemplate, Employee, new [] { Employee.GetP45Dictionary() });
        }

        private void Dialog_Closing(object sender, CancelEventArgs args)
        {
            // Saves on every close, whether or not a document was created.
            Entities.SaveChanges();
        }
    }
}
