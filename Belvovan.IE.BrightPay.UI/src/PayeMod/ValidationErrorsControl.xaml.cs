/*
 * A user control whose only addition is the ValidationErrorsSource dependency property, which
 * holds a collection of errors that callers bind or set.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI.PayeMod {

  /// <summary>
  /// Interaction logic for ValidationErrorsControl.xaml
  /// </summary>
  public partial class ValidationErrorsControl: UserControl {

    /// <summary>
    /// It is registered without metadata, so its default is null and no callback runs when the
    /// value changes.
    /// </summary>
    public static readonly DependencyProperty ValidationErrorsSourceProperty
          = DependencyProperty.Register("ValidationErrorsSource", typeof(IEnumerable), typeof(ValidationErrorsControl));

    public IEnumerable ValidationErrorsSource {
      get { return (IEnumerable)GetValue(ValidationErrorsSourceProperty); }
      set { SetValue(ValidationErrorsSourceProperty, value); }
    }


    public ValidationErrorsControl() {
      InitializeComponent();
    }

  }
}
