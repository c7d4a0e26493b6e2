using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Converters;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
	/// <summary>
	/// Interaction logic for IPayslipOrEmployeePaymentDetailsControl.xaml
	/// </summary>
	public partial class IPayslipOrEmployeePaymentDetailsControl : UserControl
	{
        #region IsReadOnly DependencyProperty

        /// <summary>
        /// Identifies the IsReadOnly dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(Boolean), typeof(IPayslipOrEmployeePaymentDetailsControl), null);

        /// <summary>
        /// Gets or sets a value indicating if this control is in read-only mode.
        /// </summary>
        public Boolean IsReadOnly
        {
            get { return (Boolean)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public IPayslipOrEmployeePaymentDetailsControl()
        {
            // Takes the same shared component-loading lock as the other controls.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                this.InitializeComponent();
            }
        }

        /// <summary>
        /// Handles the DataContextChanged event of our control.
        /// </summary>
        /// <remarks>
        /// We handle this event so that we can set our binding to the IsOpen property of the payslip being presented.
        /// </remarks>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="DependencyPropertyChangedEventArgs"/> that describes the event arguments.</param>
		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
            // Clear any existing native binding
            BindingOperations.ClearBinding(this, IsReadOnlyProperty);

            // Create a new binding if our data context is a payslip
            if (this.DataContext is Payslip)
            {
                // IsOpen is inverted, so an open payslip is editable and a closed one is
                // read-only. OneWay means the control never writes back to IsOpen. For any other
                // data context, the cleared binding leaves IsReadOnly at its registered default of
                // false. FindResource throws if no BooleanToInverseConverter resource can be
                // reached from this control.
                SetBinding(IsReadOnlyProperty, new Binding("IsOpen") { Converter = (IValueConverter)FindResource("BooleanToInverseConverter"), Mode = BindingMode.OneWay });
            }
		}
	}
}
