/*
 * Editor for a single holiday fund that sits on the base control's save and revert events. When an
 * added fund is saved or reverted, it points the enclosing main control's button panel back to the
 * holiday funds path. A reverted add also deletes the new fund and clears the data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Belvovan.Utilities;
using Belvovan.Windows;
using static Belvovan.Windows.Extensions;
using Belvovan.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Controls;
using StateTrackingUserControl = Belvovan.UK.BrightPay.Controls.StateTrackingUserControl;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    /// <summary>
    /// Interaction logic for HolidayFundControl.xaml
    /// </summary>
    public partial class HolidayFundControl : StateTrackingUserControl
    {

        /// <summary>
        /// Casts DataContext on every read, so it is null once DataContext is cleared.
        /// </summary>
        private HolidayFund HolidayFund
        {
            get { return (HolidayFund)DataContext; }
        }

        public HolidayFundControl()
        {
            DataContextTypeName = "Holiday Fund";

            InitializeComponent();
        }

        // Keep the displayed name updated with the holiday fund's name.
        void StateTrackingUserControl_DataContextChanged(object sender, ItemEventArgs<object> args)
        {
            // The binding's Source is the DataContext at this moment, so it has to be rebuilt on
            // every change to follow a newly assigned fund.
            SetBinding(StateTrackingUserControl.DataContextNameProperty, new Binding("Name")
            {
                Source = DataContext,
                Mode = BindingMode.OneWay
            });
        }

        void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
        {
            if (args.IsAdd)
            {
                MainControl main = this.FindAncestor<MainControl>();
                // With no MainControl ancestor the button panel is left as it is.
                if (main != null)
                    main.ButtonPanel.MatchPathPrefix("Employer/HolidayFunds");
            }
        }

        void StateTrackingUserControl_Reverting(object sender, StateTrackingEventArgs args)
        {
            if (args.IsAdd)
            {
                MainControl main = this.FindAncestor<MainControl>();
                if (main != null)
                    main.ButtonPanel.MatchPathPrefix("Employer/HolidayFunds");

                // We were in the process of adding a holiday fund, so remove 
                // the newly created holiday fund.
                HolidayFund.Delete(Entities);
                // Delete runs through the HolidayFund property, so it must come before DataContext
                // is cleared.
                CommitToSource();

                DataContext = null;
            }
        }

        // Refreshes the usage list when the Usage tab is selected.
        void UsageTabItem_Selected(object sender, RoutedEventArgs args)
        {
            // Refreshes each time the tab is selected, not just the first time.
            _usageControl.Refresh();
        }
    }
}
