/*
 * Code-behind for a settings control that only loads its markup and exposes two dependency
 * properties, an end date and a lock flag, for that markup and its parent to bind.
 */
namespace Belvovan.UK.ValdeRia.UI.Employees.Calendar
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnnualLeaveEntitlementSettingsControl.xaml
    /// </summary>
    public partial class AnnualLeaveEntitlementSettingsControl : UserControl
    {
        /// <summary>
        /// The default is evaluated once, when the class is first initialised, so every instance
        /// without its own value shares that single UTC instant rather than the time it was
        /// created.
        /// </summary>
        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register(
            "ToDate",
            typeof (DateTime),
            typeof (AnnualLeaveEntitlementSettingsControl),
            new PropertyMetadata(DateTime.UtcNow));

        public DateTime ToDate
        {
            get => (DateTime) GetValue(ToDateProperty);
            set => SetValue(ToDateProperty, value);
        }

        public bool IsCalculationMethodLocked
        {
            get => (bool) GetValue(IsCalculationMethodLockedProperty);
            set => SetValue(IsCalculationMethodLockedProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the flag defaults to false until set or bound.
        /// </summary>
        public static readonly DependencyProperty IsCalculationMethodLockedProperty = DependencyProperty.Register(
            "IsCalculationMethodLocked",
            typeof (bool),
            typeof (AnnualLeaveEntitlementSettingsControl));

        public AnnualLeaveEntitlementSettingsControl()
        {
            this.InitializeComponent();
        }
    }
}
