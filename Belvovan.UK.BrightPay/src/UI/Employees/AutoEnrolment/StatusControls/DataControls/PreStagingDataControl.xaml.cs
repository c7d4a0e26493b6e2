/*
 * Holds the staging date, a name for it and the staging period as dependency properties so the
 * control's markup can bind to them; BeforeStagingDateControl sets StagingPeriod when it becomes
 * visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls
{
	/// <summary>
	/// Interaction logic for PreStagingDataControl.xaml
	/// </summary>
	public partial class PreStagingDataControl : UserControl
	{
		public static readonly DependencyProperty StagingDateNameProperty = DependencyProperty.Register("StagingDateName", typeof(String), typeof(PreStagingDataControl));
		public String StagingDateName
		{
			get { return (String)GetValue(StagingDateNameProperty); }
			set { SetValue(StagingDateNameProperty, value); }
		}

		/// <summary>
		/// StagingDate is a non-nullable DateTime registered without default metadata, so it reads
		/// as DateTime.MinValue until set.
		/// </summary>
		public static readonly DependencyProperty StagingDateProperty = DependencyProperty.Register("StagingDate", typeof(DateTime), typeof(PreStagingDataControl));
		public DateTime StagingDate
		{
			get { return (DateTime)GetValue(StagingDateProperty); }
			set { SetValue(StagingDateProperty, value); }
		}

		public static readonly DependencyProperty StagingPeriodProperty = DependencyProperty.Register("StagingPeriod", typeof(Data.Period), typeof(PreStagingDataControl));
		public Data.Period StagingPeriod
		{
			get { return (Data.Period)GetValue(StagingPeriodProperty); }
			set { SetValue(StagingPeriodProperty, value); }
		}

		public PreStagingDataControl()
		{
			// Loads markup under the shared component-loading lock, as the other controls here do.
			lock (Locks.LoadComponentLock)
				InitializeComponent();
		}
	}
}
