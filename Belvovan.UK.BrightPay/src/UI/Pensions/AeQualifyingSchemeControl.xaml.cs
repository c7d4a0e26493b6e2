using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// The details of one qualifying scheme of an automatic enrolment account (a tab of
    /// AeAccountControl).
    /// </summary>
    public partial class AeQualifyingSchemeControl : UserControl
    {
        public AeQualifyingSchemeControl()
        {
            InitializeComponent();
        }
    }
}
