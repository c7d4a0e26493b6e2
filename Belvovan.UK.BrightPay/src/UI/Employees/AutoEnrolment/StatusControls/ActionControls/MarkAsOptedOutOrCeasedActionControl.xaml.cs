/*
 * Code-behind for a WPF user control that exposes two bindable values, a ceased flag and an
 * optional date, and otherwise only builds its XAML content.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.ActionControls
{
    /// <summary>
    /// Interaction logic for MarkAsOptedOutOrCeasedActionControl.xaml
    /// </summary>
    public partial class MarkAsOptedOutOrCeasedActionControl : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// These are registered without metadata, so IsCeased reads false until it is set and Date
        /// reads null, meaning no date has been chosen.
        /// </summary>
        public static readonly DependencyProperty IsCeasedProperty = DependencyProperty.Register(nameof(IsCeased), typeof(bool), typeof(MarkAsOptedOutOrCeasedActionControl));
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register(nameof(Date), typeof(DateTime?), typeof(MarkAsOptedOutOrCeasedActionControl));
        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue, because bindings and styles go
        /// straight to the dependency properties and would skip any extra logic placed here.
        /// </summary>
        public bool IsCeased
        {
            get => (bool)GetValue(IsCeasedProperty);
            set => SetValue(IsCeasedProperty, value);
        }
        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }
        
        // Constructor 
        public MarkAsOptedOutOrCeasedActionControl() => InitializeComponent();
    }
}
