using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// The details of the employee in the DataContext; saved or reverted as a whole.
    /// </summary>
    public partial class EmployeeControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        public EmployeeControl()
        {
            InitializeComponent();
        }

        public IPayslipOrEmployee PayslipOrEmployee => DataContext as IPayslipOrEmployee;

        public EntityCollection<StartingNationalInsuranceTableSummary> StartingNationalInsuranceTableSummaries => (DataContext as Employee)?.StartingNationalInsuranceTableSummaries;
    }
}
