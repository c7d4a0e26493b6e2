/*
 * Shows one tax period on a timeline. Its title and subtitle come from the DataContext period. A
 * click navigates to that period's CIS payments page. If navigation is prevented, the toggle's
 * IsChecked binding is re-read so the button returns to its bound state. Both navigation handlers
 * are removed after either outcome. A tick shows when all subcontractor payslips in the period are
 * finalised, but only when UpdateIsTickVisible is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Cis;

/// <summary>
/// Interaction logic for TaxPeriodTimelineButton.xaml
/// </summary>
public partial class TaxPeriodTimelineButton : TimelineButton
{
    #region Properties
    #region IsTickVisible
    /// <summary>
    /// Registered without metadata, so it defaults to false.
    /// </summary>
    public static readonly DependencyProperty IsTickVisibleProperty = DependencyProperty.Register(nameof(IsTickVisible), typeof(bool), typeof(TaxPeriodTimelineButton));

    public bool IsTickVisible
    {
        get => (bool)GetValue(IsTickVisibleProperty);
        set => SetValue(IsTickVisibleProperty, value);
    }
    #endregion
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of <see cref="TaxPeriodTimelineButton"/>.
    /// </summary>
    public TaxPeriodTimelineButton() => InitializeComponent();
    #endregion

    #region Methods
    private TaxPeriod Period => (TaxPeriod)DataContext;
    #endregion

    #region Event handling
    private void TimelineButton_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        // A Week period with number 5 gives "Week 5". Both texts become empty when DataContext is
        // cleared.
        Title = DataContext == null ? "" : $"{Period.Type.Name}{" "}{Period.Number}";
        // Formats as, for example, "Ending Friday, 4 April", with no year.
        Subtitle = DataContext == null ? "" : $"Ending {Period.EndDate.ToString("dddd, d MMMM")}";
    }

    private void ToggleButton_Click(object sender, RoutedEventArgs args)
    {
        Navigator navigator = this.FindNavigator();
        navigator.Prevented += Navigator_Prevented;
        navigator.Completed += Navigator_Completed;
        // Both handlers are attached before navigating, so either outcome is seen. For example,
        // Week 5 navigates to "Cis/Payments/Week[Number=5]".
        navigator.Navigate(Dispatcher, $"Cis/Payments/{(Period.Type.Name)}[Number={Period.Number}]");
    }

    private void Navigator_Prevented(object sender, NavigationEventArgs args)
    {
        // Pushes the bound value back into IsChecked to undo the click's own toggle. The ?. skips
        // this when no multi-binding is set.
        BindingOperations.GetMultiBindingExpression(this, ToggleButton.IsCheckedProperty)?.UpdateTarget();
        args.Navigator.Prevented -= Navigator_Prevented;
        args.Navigator.Completed -= Navigator_Completed;
    }

    private void Navigator_Completed(object sender, NavigationEventArgs args)
    {
        // Only detaches the handlers, since the checked state already matches the page reached.
        args.Navigator.Prevented -= Navigator_Prevented;
        args.Navigator.Completed -= Navigator_Completed;
    }
    #endregion

    /// <summary>
    /// Only set here, from the given context.
    /// </summary>
    internal void UpdateIsTickVisible(Entities context) =>
        IsTickVisible = Period.IsAllSubcontractorPayslipsFinalised(context);
}
