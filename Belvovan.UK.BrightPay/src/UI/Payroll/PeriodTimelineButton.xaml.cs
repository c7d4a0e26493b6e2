/*
 * Shows a button for one bound Period, titled with its type and number and subtitled with its end
 * date. Clicking it asks the navigator to open that period's payroll page. The handler subscribes
 * to the navigator's Prevented and Completed events, and whichever fires first unsubscribes both.
 * Prevented also re-reads the IsChecked multi-binding, so the toggle state matches the data again.
 * A binding update adds, refreshes or removes an adorner that marks active user requests.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using Belvovan.BrightPay.Cloud.Data;
using IPeriod = Belvovan.BrightPay.Cloud.Data.IPeriod;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
  public partial class PeriodTimelineButton : TimelineButton
  {
    private Period Period { get { return (Period) DataContext; } }

    public PeriodTimelineButton()
    {
      InitializeComponent();
    }

    private void TimelineButton_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // A twelve-month period has no number in its title, so it reads only "Employer " and the
      // type name.
      Title = DataContext == null ? "" : "Employer " + Period.Type.Name + (Period.PeriodTypeId == PeriodTypeId.TwelveMonth ? "" : " " + Period.Number);
      Subtitle = DataContext == null ? "" : string.Format("Ending {0:dddd, d MMMM}", Period.EndDate);
    }

    private void ToggleButton_Click(object sender, RoutedEventArgs args)
    {
      var navigator = this.FindNavigator();
      navigator.Prevented += Navigator_Prevented;
      navigator.Completed += Navigator_Completed;
      // The path selects the period by number: for period 5 it ends in "[Number=5]".
      navigator.Navigate(Dispatcher, string.Format("Payroll/{0}[Number={1}]", Period.Type.Name, Period.Number), (SelectionChangedEventArgs) null, (SelectionChangedEventHandler) null);
    }

    private void Navigator_Prevented(object sender, NavigationEventArgs args)
    {
      // revert back to the DataBinding value here if action prevented...
      BindingOperations.GetMultiBindingExpression(this, ToggleButton.IsCheckedProperty)?.UpdateTarget();

      args.Navigator.Prevented -= Navigator_Prevented;
      args.Navigator.Completed -= Navigator_Completed;
    }

    private void Navigator_Completed(object sender, NavigationEventArgs args)
    {
      args.Navigator.Prevented -= Navigator_Prevented;
      args.Navigator.Completed -= Navigator_Completed;
    }

    private void NumberOfActiveUserRequests_TargetUpdated(object sender, DataTransferEventArgs args)
    {
      // Marks the binding transfer as handled so it is not routed further up the tree.
      args.Handled = true;

      if (Period == null)
        return;

      // add/remove PeriodTimelineButtonAdorner as required...
      var layer = AdornerLayer.GetAdornerLayer(this);
      var adorner = layer?.GetAdorners(this)?.FirstOrDefault(e => e is PeriodTimelineButtonAdorner);

      if (((IPeriod) Period).IsNotifyActiveUserRequests() && ((IPeriod) Period).NumberOfActiveUserRequests > 0)
      {
        // If the window has no adorner layer, nothing is added and the null-conditional Refresh is
        // skipped.
        if (adorner == null && layer != null)
          layer.Add(adorner = new PeriodTimelineButtonAdorner(this));

        ((PeriodTimelineButtonAdorner) adorner)?.Refresh();
      }
      else
      {
        // A non-null adorner came from the layer, so the layer is not null here.
        if (adorner != null)
          layer.Remove(adorner);
      }
    }
  }
}
