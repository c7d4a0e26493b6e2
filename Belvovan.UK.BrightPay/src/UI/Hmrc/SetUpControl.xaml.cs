/*
 * Lets the user choose monthly or quarterly HMRC payments and, on Continue, creates and saves the
 * payment records on a worker thread. The click handler validates the form, marks the control busy
 * and starts the thread. The thread sends cursor changes, the error dialog and the Completed event
 * back to the UI thread through Dispatcher.BeginInvoke. On failure IsBusy is cleared so the user
 * can try again. On success the cursor is restored and then Completed is raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using System.Data.Entity.Core.Objects;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    /// <summary>
    /// Interaction logic for SetUpControl.xaml
    /// </summary>
    public partial class SetUpControl
    {
        public delegate void CompletedHandler(object sender, EventArgs args);

        public event CompletedHandler Completed;

        #region Dependency Properties
        /// <summary>
        /// Defaults to true, so monthly payments are created unless the view sets it to false,
        /// which selects quarterly.
        /// </summary>
        public static readonly DependencyProperty IsMonthlyProperty = DependencyProperty.Register("IsMonthly", typeof(bool), typeof(SetUpControl), new PropertyMetadata(true));
        public bool IsMonthly
        {
            get { return (bool)GetValue(IsMonthlyProperty); }
            set { SetValue(IsMonthlyProperty, value); }
        }

        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(SetUpControl));
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
        #endregion

        public SetUpControl()
        {
            InitializeComponent();
        }

        void ContinueButton_Click(object sender, RoutedEventArgs args)
        {
            // If validation fails, nothing is started and IsBusy keeps its current value.
            if (!this.Validate(false))
            {
                return;
            }

            IsBusy = true;

            var entities = Entities;
            // IsMonthly is a dependency property tied to the control's dispatcher, so it is copied
            // here for the worker thread to read.
            var isMonthly = IsMonthly;

            new Thread(delegate()
            {
                Dispatcher.BeginInvoke(new Action(delegate
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }), DispatcherPriority.Background);

                try
                {
                    HmrcPayment.CreateHmrcPayments(Entities, (isMonthly ? HmrcPaymentFrequency.Month : HmrcPaymentFrequency.Quarter));
                    ((ObjectContext)entities).SaveChanges();
                }
                catch (Exception exception)
                {
                    // Nothing is saved: the error is shown on the UI thread and Continue can be
                    // pressed again.
                    Dispatcher.BeginInvoke(new Action(delegate
                    {
                        Mouse.OverrideCursor = null;
                        IsBusy = false;
                        new MessageDialog { Title = "BrightPay 2025/26", Message = exception.Message, Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
                    }), DispatcherPriority.Background);
                    return;
                }

                Dispatcher.BeginInvoke(new Action(delegate
                {
                    Mouse.OverrideCursor = null;
                    // With no subscriber, the payments are still saved and only the cursor is
                    // restored.
                    if (Completed != null)
                    {
                        Completed(this, EventArgs.Empty);
                    }
                }), DispatcherPriority.Background);

            }) { CurrentCulture = App.CultureInfo, CurrentUICulture = App.CultureInfo }.Start();
        }
    }
}
