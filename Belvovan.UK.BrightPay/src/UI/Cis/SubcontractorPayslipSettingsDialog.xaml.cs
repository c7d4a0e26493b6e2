/*
 * Edits the settings of a subcontractor payslip held in DataContext and commits or discards them
 * through the shared Entities context. Save validates the window, lets the payslip react to its
 * new settings, then saves; Cancel reverts every pending change in Entities, not only this
 * payslip's. Closing while the payslip is Modified asks whether to save first.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Markup;

using Belvovan.UK.BrightPay.Data;
using VBData = Belvovan.BrightPay.Cloud.Data;

using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.Controls;



namespace Belvovan.UK.BrightPay.UI.Cis
	{
	public partial class SubcontractorPayslipSettingsDialog: Belvovan.UK.BrightPay.Controls.Window
		{
		public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(SubcontractorPayslipSettingsDialog), new PropertyMetadata("CisDetails"));

		public string Path { get { return (string) GetValue(PathProperty); } set { SetValue(PathProperty, value); } }

		/// <summary>
		/// Hard cast of DataContext: any other type throws here, and a null DataContext makes
		/// Window_Closing throw when it reads EntityState.
		/// </summary>
		SubcontractorPayslip Payslip { get { return (SubcontractorPayslip) DataContext; } }

		
		public SubcontractorPayslipSettingsDialog() 
			{
			this.InitializeComponent();
			}


		void Window_Closing(object sender, CancelEventArgs args)
			{
			if (Payslip.EntityState != System.Data.Entity.EntityState.Modified)
				return;

			YesNoCancelDialog dlg = new YesNoCancelDialog { Title = "BrightPay 2025/26", Message = "Do you want to save changes?", Owner = this };
			bool? returnValue = dlg.ShowDialog();

			// Only a true result with Yes or No lets the close go on; Cancel or dismissing the
			// prompt keeps the window open.
			if (returnValue == true && dlg.YesNoCancelResult != YesNoCancelResult.Cancel)
				{
				if (dlg.YesNoCancelResult == YesNoCancelResult.Yes)
					{
					if (!Save())
						{
						args.Cancel = true;
						return;
						}
					}
				else if (dlg.YesNoCancelResult == YesNoCancelResult.No)
					{
					Cancel();
					return;
					}
				}
			else
				{
				args.Cancel = true;
				return;
				}
			}

		void VerifySubcontractors_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			MessageBox.Show("Under construction.");
			}

		void Save_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			if (Save())
				{
				DialogResult = true;
				Close();
				}
			}


		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
			{
			// Changes are discarded before Close, so they are gone by the time Window_Closing
			// checks the payslip's state.
			Cancel();
			if (DialogResult == null)
				DialogResult = false;

			Close();
			}

		bool Save()
			{
			if (!this.Validate())
				return false;

			// The payslip is notified before SaveChanges so anything it changes in response is
			// committed in the same save.
			Payslip.OnSettingsChanged();
			Entities.SaveChanges();
			return true;
			}

		void Cancel()
			{
			Entities.RevertAllChanges();
			}
		}
	}
