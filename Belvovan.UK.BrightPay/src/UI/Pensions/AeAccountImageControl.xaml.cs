/*
 * Code-behind that only loads the XAML layout for the account image control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
	#region AeAccountImageControl

	public partial class AeAccountImageControl : UserControl
	{
		#region Construction

		public AeAccountImageControl()
		{
			InitializeComponent();
		}

		#endregion
	}

	#endregion
}
