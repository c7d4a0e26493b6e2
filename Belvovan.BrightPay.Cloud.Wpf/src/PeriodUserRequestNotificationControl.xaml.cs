/*
 * Sets Request to the period's single non-cancelled user request, or clears it, whenever a binding
 * target update raises the handler. A request is kept only when a period is present and notifying
 * and exactly one such request exists. The filtering matches PeriodTimelineButtonAdorner.Refresh.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.BrightPay.Cloud.Data;


namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// Interaction logic for PeriodUserRequestNotificationControl.xaml
    /// </summary>
    public partial class PeriodUserRequestNotificationControl : UserControl
    {
        /// <summary>
        /// Registered with no metadata, so Request defaults to null and XAML can bind to it.
        /// </summary>
        public static readonly DependencyProperty RequestProperty =
            DependencyProperty.Register(nameof(Request), typeof(PeriodUserRequest),
                typeof(PeriodUserRequestNotificationControl));

        public PeriodUserRequest Request
        {
            get => (PeriodUserRequest) GetValue(RequestProperty);
            set => SetValue(RequestProperty, value);
        }

        /// <summary>
        /// The cast throws for a non-IPeriod DataContext, so the handler checks for null first.
        /// </summary>
        private IPeriod Period => (IPeriod) DataContext;

        public PeriodUserRequestNotificationControl()
        {
            InitializeComponent();
        }

        private void NumberOfActiveUserRequests_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Stops the routed event from reaching ancestor elements.
            args.Handled = true;

            // If there is no datacontext, or the Period is not notifying for active user requests,
            // there is nothing to notify ...
    
            if (DataContext == null || !Period.IsNotifyActiveUserRequests())
            {
                Request = null;
                return;
            }

            var userRequests = Period.UserRequests?
                .Where(e => e.Status != UserRequestStatus.Cancelled)
                .ToList();
            // Matches only a non-null list of exactly one; a null, empty or longer list clears
            // Request below.
            if (userRequests is {Count: 1})
            {
                Request = userRequests[0];
                return;
            }

            // there is nothing to notify ...

            Request = null;
        }
    }
}
