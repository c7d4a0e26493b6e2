/*
 * User control that exposes one bindable ValidationErrorsSource property, taking any enumerable of
 * errors, for its markup to display. The constructor only loads that markup, and the property has
 * no default value or change callback.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment {
    public partial class ValidationErrorsControl : UserControl {
        public static readonly DependencyProperty ValidationErrorsSourceProperty =
            DependencyProperty.Register("ValidationErrorsSource", typeof(IEnumerable), typeof(ValidationErrorsControl));
        
        public IEnumerable ValidationErrorsSource {
            get => (IEnumerable)GetValue(ValidationErrorsSourceProperty);
            set => SetValue(ValidationErrorsSourceProperty, value);
        }

        public ValidationErrorsControl() {
            InitializeComponent();
        }
    }
}
