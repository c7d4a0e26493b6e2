using System.Windows;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Base control for all status views
    /// </summary>
    public class StatusControl : UserControl
    {
        #region Static Dependency Properties

        /// <summary>
        /// Gets or sets whether the animation when showing or hiding the control is disabled.
        /// </summary>
        public static readonly DependencyProperty IsAnimationOnShowDisabledProperty = DependencyProperty.Register(
            nameof(IsAnimationOnShowDisabled), typeof(bool), typeof(StatusControl), null);

        /// <summary>
        /// Gets or sets whether the animation when showing or hiding the control is disabled.
        /// </summary>
        public bool IsAnimationOnShowDisabled
        {
            // The property is registered with no metadata, so its default is false and this cast
            // never sees null.
            get => (bool)GetValue( IsAnimationOnShowDisabledProperty );
            set => SetValue( IsAnimationOnShowDisabledProperty, value );
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Gets the payslip
        /// </summary>
        public Payslip Payslip => DataContext as Payslip;

        #endregion

        #region Constructor

        /// <summary>
        /// Used to hook into the loaded event.
        /// </summary>
        public StatusControl()
        {
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// Marks the control as visible once it has loaded.
        /// </summary>
        /// <param name="sender">Eventing object. </param>
        /// <param name="args">Routed event args.</param>
        private void UserControl_Loaded( object sender, RoutedEventArgs args )
        {
            // Loaded can fire again whenever the panel re-enters a tree, so the handler unhooks
            // itself and runs only once.
            Loaded -= UserControl_Loaded;
            Tag = Visibility.Visible;
        }

        /// <summary>
        /// Removes the control from view with an optional animation.
        /// </summary>
        /// <param name="isAnimationDisabled">True to not allow the normal animation when removing the object.</param>
        internal void Remove( bool isAnimationDisabled )
        {
            if( isAnimationDisabled )
            {
                RemoveFromTree();
            }
            else
            {
                // Tag holds the show or hide state. Collapsed starts the hide, and the panel stays
                // in the tree for 0.3 seconds so the fade can finish.
                Tag = Visibility.Collapsed;

                new DispatcherTimer( System.TimeSpan.FromSeconds( 0.3 ), DispatcherPriority.Normal, Timer_Tick, Dispatcher ).Start();
            }
        }

        /// <summary>
        /// Handles the timer to remove the item from the tree.
        /// </summary>
        /// <param name="sender">Eventing control.</param>
        /// <param name="args">Event argument object.</param>
        private void Timer_Tick( object sender, System.EventArgs args )
        {
            // The sender is the timer created in Remove. Stopping it after the first tick means
            // the removal runs only once.
            var timer = (DispatcherTimer)sender;
            timer.Tick -= Timer_Tick;
            timer.Stop();

            RemoveFromTree();
        }

        /// <summary>
        /// Runs the removal process.
        /// </summary>
        private void RemoveFromTree()
        {
            // Clearing this first makes Payslip return null from now on and releases the bindings
            // from the payslip.
            DataContext = null;

            // Parent is null if the panel was never added or has already been removed. Any other
            // parent must be a Panel, or the cast throws.
            if( Parent != null )
            {
                ( (System.Windows.Controls.Panel)Parent ).Children.Remove( this );
            }
        }

        #endregion
    }
}
