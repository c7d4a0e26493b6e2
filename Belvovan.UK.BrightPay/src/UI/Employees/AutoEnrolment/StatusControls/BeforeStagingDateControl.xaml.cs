/*
 * Shows the status before the auto-enrolment staging date and passes the staging period to its
 * child data control.
 */
using System;
using System.Windows;
using Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
	/// <summary>
	/// Interaction logic for BeforeStagingDateControl.xaml
	/// </summary>
	public partial class BeforeStagingDateControl : StatusControl
	{
		public BeforeStagingDateControl()
			: base()
		{
			lock (Locks.LoadComponentLock)
				InitializeComponent();
		}

		private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			// Refreshes only once loaded and when becoming visible, mapping the employer's staging
			// date to its period within the payslip's period type.
			if (IsLoaded && (!(args.NewValue is Boolean) || (Boolean)args.NewValue))
			{
				_preStagingDataControl.StagingPeriod = Payslip.Period.Type.GetPeriodOfDate((DateTime)Entities.Employer.AeStagingDate);
			}
		}
	}
}
