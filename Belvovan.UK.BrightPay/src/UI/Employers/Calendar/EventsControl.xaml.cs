using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar;

public partial class EventsControl : UserControl
{
    /// <summary>
    /// Defaults to 8 on the left and right and 5 on the top and bottom. Setting InnerPadding
    /// replaces all four sides.
    /// </summary>
    public static readonly DependencyProperty InnerPaddingProperty = DependencyProperty.Register("InnerPadding", typeof(Thickness), typeof(EventsControl), new PropertyMetadata(new Thickness(8, 5, 8, 5)));

    /// <summary>
    ///     Gets or sets a <see cref="T:System.Windows.Thickness" /> structure that specifies the distance between the border
    ///     and its child object.
    /// </summary>
    /// <returns>
    ///     A <see cref="T:System.Windows.Thickness" /> structure that specifies the distance between the border and the
    ///     child of a <see cref="T:System.Windows.Controls.Border" />.
    /// </returns>
    public Thickness InnerPadding
    {
        get
        {
            return (Thickness)GetValue(InnerPaddingProperty);
        }
        set
        {
            SetValue(InnerPaddingProperty, value);
        }
    }

    public EventsControl()
    {
        InitializeComponent();
    }
}
