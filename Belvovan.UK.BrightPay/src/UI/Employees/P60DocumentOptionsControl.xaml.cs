/*
 * Toggle-button menu of P60 document options that adds one bindable flag, which its XAML can use
 * to turn off the choice of logo.
 */
using System.Windows;
using Belvovan.Windows.Controls;


namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P60DocumentOptionsControl.xaml
    /// </summary>
    public partial class P60DocumentOptionsControl : MenuToggleButton
    {
        #region IsLogoSelectionDisabled.

        /// <summary>
        /// Registered without metadata, so the flag defaults to false until a binding or caller
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty IsLogoSelectionDisabledProperty =
            DependencyProperty.Register(nameof(IsLogoSelectionDisabled), typeof(bool),
            typeof(P60DocumentOptionsControl));

        public bool IsLogoSelectionDisabled
        {
            get => (bool)GetValue(IsLogoSelectionDisabledProperty);
            set => SetValue(IsLogoSelectionDisabledProperty, value);
        }

        #endregion

        #region Construction

        public P60DocumentOptionsControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
