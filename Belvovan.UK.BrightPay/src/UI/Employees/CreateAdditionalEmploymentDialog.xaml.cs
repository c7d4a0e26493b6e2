/*
 * Collects settings for an additional employment of an existing employee and lets the caller
 * create it only after checks pass. The settings object is passed in as the data context, so the
 * XAML bindings fill it directly, and the caller reads it back when DialogResult is true. Clicking
 * Create runs validation, then up to two yes/no confirmations, before closing.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for CreateAdditionalEmploymentDialog.xaml
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public partial class CreateAdditionalEmploymentDialog
    {
        /// <summary>
        /// Uses "as", so a data context of any other type gives null here and the handlers below
        /// would then fail on the first member access.
        /// </summary>
        private CreateAdditionalEmploymentSettings Settings => DataContext as CreateAdditionalEmploymentSettings;

        public CreateAdditionalEmploymentDialog(CreateAdditionalEmploymentSettings settings)
        {
            // The data context is set before InitializeComponent so the bindings built there
            // resolve against the settings from the start.
            DataContext = settings;
            InitializeComponent();
        }

        private void CreateButton_Click(object sender, RoutedEventArgs args)
        {
            // Any failed validation, or a "No" in either confirmation below, returns early and
            // leaves the dialog open for correction.
            if (!this.Validate()) return;

            if (Settings.StartDate == null)
            {
                YesNoDialog messageDialog = new YesNoDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = "A new employment start date has not been entered. Do you want to continue?",
                    AdditionalInformation = "If you continue, an additional employment will be created for " + Settings.Employee.FullName + " starting from the beginning of the 2025/26 tax year.",
                    Owner = this
                };

                if (messageDialog.ShowDialog() != true) return;
            }

            // Only fires for a leaver with both dates set, and also when the new start date equals
            // the leave date, since the test is "<=".
            if (Settings.Employee.IsLeaver && (Settings.Employee.LeaveDate != null && Settings.StartDate != null && Settings.StartDate <= Settings.Employee.LeaveDate))
            {
                YesNoDialog messageDialog = new YesNoDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = $"The new employment start date ({Settings.StartDate.Value:d MMMM yyyy}) is before the prior employment leave date ({Settings.Employee.LeaveDate.Value:d MMMM yyyy}). Is this correct?",
                    Owner = this
                };

                if (messageDialog.ShowDialog() != true) return;
            }

            DialogResult = true;
            Close();
        }
    }
}
