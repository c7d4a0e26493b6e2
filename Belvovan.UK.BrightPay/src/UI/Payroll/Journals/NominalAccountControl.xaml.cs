/*
 * User control for choosing a nominal account code, with Mapping exposed as a dependency property
 * so XAML can bind it. On its first load, when its DataContext is a NominalLedgerCustomItem, it
 * lets the API code validation rule accept an empty value. It then pushes the combo box's selected
 * value to its source again, so that validation runs under the relaxed rule.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    /// <summary>
    /// Interaction logic for NominalAccountControl.xaml
    /// </summary>
    public partial class NominalAccountControl : System.Windows.Controls.UserControl
    {
        #region NominalAccountControl

        public NominalAccountControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public NominalLedgerMapping Mapping
        {
            get
            {
                return (NominalLedgerMapping)GetValue(MappingProperty);
            }
            set
            {
                SetValue(MappingProperty, value);
            }
        }

        public static readonly DependencyProperty MappingProperty = DependencyProperty.Register(nameof(Mapping), typeof(NominalLedgerMapping), typeof(NominalAccountControl));

        #endregion

        #region Event Handlers

        private void UserControl_Loaded(Object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes this setup run once, even if the control is loaded again after
            // leaving and re-entering the visual tree.
            Loaded -= UserControl_Loaded;

            if (DataContext is NominalLedgerCustomItem)
            {
                _apiCodeValidationRule.IsNullOrEmptyAllowed = true;
                // The null-conditional skips the update when SelectedValue has no binding.
                _apiCodeComboBox.GetBindingExpression(Selector.SelectedValueProperty)?.UpdateSource();
            }
        }

        #endregion
    }
}
