using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Hosts the editor of the benefit in the data context; its fields are validated together
    /// before the benefit is saved (see BenefitControl.Validate).
    /// </summary>
    public partial class BenefitsControl : UserControl
    {
        public BenefitsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The benefit's editor works on the wrapper of its kind (see BenefitWrapper.Create).
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            BenefitControl.DataContext = args.NewValue is Data.Benefit benefit ? BenefitWrapper.Create(benefit) : args.NewValue;
        }
    }
}
