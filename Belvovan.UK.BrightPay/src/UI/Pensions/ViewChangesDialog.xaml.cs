using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Lists the contributions of a submission that were already submitted.
    /// </summary>
    public partial class ViewChangesDialog
    {
        public ViewChangesDialog(IEnumerable<AeContribution> contributions)
        {
            DataContext = contributions.ToList();
            InitializeComponent();
        }
    }
}
