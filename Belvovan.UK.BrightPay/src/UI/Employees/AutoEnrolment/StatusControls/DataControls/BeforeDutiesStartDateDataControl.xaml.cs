/*
 * Code-behind for a WPF user control that carries three bindable values describing the duties
 * start: a display name, a date and a payroll Period. Nothing here reads or changes them, so what
 * they show depends on the control's XAML and on whoever sets or binds them.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls
{
    /// <summary>
    /// Interaction logic for BeforeDutiesStartDateDataControl.xaml
    /// </summary>
    public partial class BeforeDutiesStartDateDataControl : System.Windows.Controls.UserControl, IComponentConnector
    {
        public static readonly DependencyProperty DutiesStartDateNameProperty = DependencyProperty.Register(nameof(DutiesStartDateName), typeof(string), typeof(BeforeDutiesStartDateDataControl));
        /// <summary>
        /// No default metadata is given, so an unset DutiesStartDate reads as DateTime.MinValue
        /// rather than null, while an unset DutiesStartDateName reads as null.
        /// </summary>
        public static readonly DependencyProperty DutiesStartDateProperty = DependencyProperty.Register(nameof(DutiesStartDate), typeof(DateTime), typeof(BeforeDutiesStartDateDataControl));
        public static readonly DependencyProperty DutiesStartPeriodProperty = DependencyProperty.Register(nameof(DutiesStartPeriod), typeof(Period), typeof(BeforeDutiesStartDateDataControl));
        public string DutiesStartDateName
        {
            get => (string)GetValue(DutiesStartDateNameProperty);
            set => SetValue(DutiesStartDateNameProperty, value);
        }
        public DateTime DutiesStartDate
        {
            get => (DateTime)GetValue(DutiesStartDateProperty);
            set => SetValue(DutiesStartDateProperty, value);
        }
        public Period DutiesStartPeriod
        {
            get => (Period)GetValue(DutiesStartPeriodProperty);
            set => SetValue(DutiesStartPeriodProperty, value);
        }

        // Constructor 
        public BeforeDutiesStartDateDataControl() => InitializeComponent();
    }
}
