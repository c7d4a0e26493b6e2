using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Data;
using Window = Belvovan.UK.BrightPay.Controls.Window;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
	/// <summary>
	/// Interaction logic for TargetNetPayDialog.xaml.
	/// </summary>
	public partial class TargetNetPayDialog
	{

		/// <summary>
		/// Identifies the <see cref="RequiredPeriodPayAmount"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RequiredPeriodPayAmountProperty = DependencyProperty.Register(
			"RequiredPeriodPayAmount",
			typeof(decimal?),
			typeof(TargetNetPayDialog));

		/// <summary>
		/// Gets/sets the period pay amount required to reach the target.
		/// </summary>
		/// <value>
		/// The required amount, or <c>null</c> if it has not been calculated.
		/// </value>
		public decimal? RequiredPeriodPayAmount
		{
			get => (decimal?) GetValue(RequiredPeriodPayAmountProperty);
			set => SetValue(RequiredPeriodPayAmountProperty, value);
		}

		/// <summary>
		/// Gets the reverse calculation target values.
		/// </summary>
		public CollectionViewSource ReverseCalculationTargetsViewSource { get; set; }

		/// <summary>
		/// Gets the period payment.
		/// </summary>
		/// <value>The period payment.</value>
		public PeriodPayment PeriodPayment => (PeriodPayment) DataContext;

        /// <summary>
        /// Cleared only by Save, so that Closing throws away every pending change on any other
        /// way of closing.
        /// </summary>
        private bool _isUndo = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetNetPayDialog"/> class.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">More than one instance of the <see cref="T:System.Windows.Application"/> class is created per <see cref="T:System.AppDomain"/>.</exception>
        public TargetNetPayDialog()
		{
			// Created before InitializeComponent because the XAML binds to it, and this plain
			// property raises no change notice if set later.
			ReverseCalculationTargetsViewSource = new CollectionViewSource
			{
				Source = new ObservableCollection<System.Collections.Generic.KeyValuePair<ReverseCalculationTarget, string>>()
			};
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= Window_Loaded;
			var reverseCalculationTargets = (ObservableCollection<System.Collections.Generic.KeyValuePair<ReverseCalculationTarget, string>>)ReverseCalculationTargetsViewSource.Source;
			// Without a payslip, AllEmployees is the only target offered; with a payslip, every
			// target is listed.
			foreach (var keyValuePair in Utilities.EnumUtilities.GetValuesAndDescriptions<ReverseCalculationTarget>().Where(e => PeriodPayment.Payslip != null || e.Key == ReverseCalculationTarget.AllEmployees))
				reverseCalculationTargets.Add(keyValuePair);
		}

		private void Window_Closing(object sender, CancelEventArgs args)
		{
            // Every close except Save discards edits; Save closes with the reverse-calculated
            // values still applied.
            if (_isUndo)
            {
                Entities.RevertAllChanges();
            }
        }

		private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			_isUndo = false;
			Close();
		}

		/// <summary>
		/// Save is enabled only after a successful calculation, and any edit to the inputs clears
		/// the result and disables it again.
		/// </summary>
		private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs args)
			=> args.CanExecute = RequiredPeriodPayAmount.HasValue;

		// no changes were made
		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            _isUndo = true;
            Close();
        }

		private void Button_Click(object sender, RoutedEventArgs args)
		{
			// validate inputs
			if (!this.Validate(false) || !PeriodPayment.TargetAmount.HasValue)
				return;

			// On success, the payment's Amount already holds the pay needed to reach the target.
			if (PeriodPayment.ReverseCalculate())
            {
                RequiredPeriodPayAmount = PeriodPayment.Amount;
                return;
            }

            // Keep the entered target for the message, because the revert below undoes unsaved
            // edits and these can include it.
            var amount = PeriodPayment.TargetAmount;
            // A failed calculation leaves no partial changes behind.
            Entities.RevertAllChanges();
			RequiredPeriodPayAmount = null;

			// calculation error
			var dialog = new Windows.MessageDialog
			{
				Title = "BrightPay 2025/26",
				Message = $"A {PeriodPayment.ReverseCalculationTarget.GetDescription().ToLower()} of £{amount:N02} is not possible.",
				AdditionalInformation =
					"This can be caused by a tax refund (or similar) situation which makes a certain range of " +
					$"{PeriodPayment.ReverseCalculationTarget.GetDescription().ToLower()} values impossible to achieve.",
				Owner = this
			};
			dialog.ShowDialog();
		}
		
		private void StackPanel_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			// Marked handled so the update stops here instead of bubbling to outer elements.
			args.Handled = true;

			// reset the required amount whenever the inputs change
			RequiredPeriodPayAmount = null;
		}

	}

}
