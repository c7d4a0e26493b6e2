/*
 * Hosts the illness benefit payment view and loads its markup while holding the shared
 * component-loading lock.
 */
using System.Windows.Controls;

using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
	public partial class IllnessBenefitPaymentControl : UserControl
	{
		#region Public Methods
		public IllnessBenefitPaymentControl()
		{
			lock (Locks.LoadComponentLock)
			{
				InitializeComponent();
			}
		}
		#endregion
	}
}
