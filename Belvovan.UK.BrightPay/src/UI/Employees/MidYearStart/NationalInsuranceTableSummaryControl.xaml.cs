/*
 * Shows one National Insurance table summary and handles its delete button: deletion is refused
 * with a message when the nearest ancestor StackPanel holds a single child, otherwise the user
 * confirms and the bound item's Employee is set to null.
 */
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.MidYearStart
{
    /// <summary>
    /// Interaction logic for NationalInsuranceTableSummaryControl.xaml
    /// </summary>
    public partial class NationalInsuranceTableSummaryControl : UserControl
    {
        public NationalInsuranceTableSummaryControl()
        {
            InitializeComponent();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs args)
        {
            // A count of 1 means this summary is the only child left in the panel, so removal is
            // blocked.
            if (this.FindAncestor<System.Windows.Controls.StackPanel>().Children.Count == 1)
            {
                MessageDialog md = new MessageDialog();
                md.Title = "BrightPay 2012/13";
                md.Message = "This item cannot be removed.";
                md.AdditionalInformation = "At least one National Insurance table summary must be completed.";
                md.Owner = Window.GetWindow(this);
                md.ShowDialog();
            }
            else
            {
                YesNoDialog yn = new YesNoDialog();
                yn.Title = "BrightPay 2012/13";
                yn.Message = "Are you sure you wish to delete this table summary?";
                yn.AdditionalInformation = "This action cannot be undone.";
                yn.Owner = Window.GetWindow(this);

                // ShowDialog returns a nullable bool; closing without an answer gives null, which
                // GetValueOrDefault treats as no.
                if (yn.ShowDialog().GetValueOrDefault())
                {
                    // DataContext must implement IEmployeeItem here or the cast throws.
                    IEmployeeItem item = (IEmployeeItem)DataContext;
                    item.Employee = null;
                }
            }
        }
    }
}
