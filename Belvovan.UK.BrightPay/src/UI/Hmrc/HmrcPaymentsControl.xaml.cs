using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Controls.Payments;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    /// <summary>
    /// The HMRC payments screen: the set-up while the employer has no HMRC payments, else the
    /// timeline of the payments and the one selected ("Hmrc/HmrcPayment[Id=5]"), with its
    /// additional amounts, apprenticeship levy, EPS, payment and the P32.
    /// </summary>
    public partial class HmrcPaymentsControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        public static readonly DependencyProperty HmrcPaymentProperty = DependencyProperty.Register(nameof(HmrcPayment), typeof(HmrcPayment), typeof(HmrcPaymentsControl));

        public HmrcPaymentsControl()
        {
            InitializeComponent();
        }

        /// <summary>The HMRC payment shown.</summary>
        public HmrcPayment HmrcPayment
        {
            get => (HmrcPayment) GetValue(HmrcPaymentProperty);
            set => SetValue(HmrcPaymentProperty, value);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            Update();
        }

        private void SetUpControl_Completed(object sender, EventArgs args)
        {
            Update();
        }

        /// <summary>Shows the set-up while there are no payments, else their timeline.</summary>
        private void Update()
        {
            List<HmrcPayment> payments = Entities.HmrcPayments.OrderBy(e => e.PeriodEndDate).ToList();
            SetUpControl.Visibility = payments.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            PaymentsPanel.Visibility = payments.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
            TimelineItemsControl.ItemsSource = payments.Count == 0 ? null : HmrcUI.TimelineDictionary(Entities, payments[0]).Values.First();
            if (HmrcPayment == null || !payments.Contains(HmrcPayment))
                HmrcPayment = payments.FirstOrDefault();
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Hmrc" alone leaves the screen as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (instruction.Name == "HmrcPayment" && instruction.HasParameter("Id") && long.TryParse(instruction["Id"], out long id))
                HmrcPayment = Entities.HmrcPayments.FirstOrDefault(e => e.Id == id) ?? HmrcPayment;
        }

        /// <summary>An amount paid or payment date typed in: what is left carries to the later periods.</summary>
        private void Payment_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            HmrcPayment.Calculate(true);
            Entities.SaveChanges();
        }

        /// <summary>Keeps the payment's changes made in a dialog on OK, else puts back what is saved.</summary>
        private void EndEdit(bool? dialogResult)
        {
            if (dialogResult == true)
                Entities.SaveChanges();
            else
                Entities.Refresh(RefreshMode.StoreWins, HmrcPayment);
            HmrcPayment.Calculate(true);
        }

        private void AdditionalAmountsButton_Click(object sender, RoutedEventArgs args)
        {
            if (HmrcPayment != null)
                EndEdit(new AdditionalAmountsDialog(HmrcPayment) { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog());
        }

        private void ApprenticeshipLevyButton_Click(object sender, RoutedEventArgs args)
        {
            if (HmrcPayment != null)
                EndEdit(new ApprenticeshipLevyDialog { DataContext = HmrcPayment, Owner = System.Windows.Window.GetWindow(this) }.ShowDialog());
        }

        /// <summary>
        /// The EPS of the payment's month (recoverable amounts, apprenticeship levy): the one made
        /// already, else a new one; shown on the RTI screen.
        /// </summary>
        private void CreateEpsButton_Click(object sender, RoutedEventArgs args)
        {
            if (HmrcPayment == null)
                return;

            Dictionary<string, GatewaySubmission> eps = HmrcUI.AutoTaxMonthEpsSubmission(Entities, HmrcPayment.MonthNumber);
            if (eps == null)
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "There are no recoverable amounts or apprenticeship levy to report on an EPS for this period.",
                    Owner = System.Windows.Window.GetWindow(this)
                }.ShowDialog();
                return;
            }

            Entities.SaveChanges();
            this.FindNavigator().Navigate(Dispatcher, $"Rti/Submission[Id={eps.Values.First().Id}]");
        }

        /// <summary>
        /// A bank file paying HMRC payments (CreateBacsFileDialog takes HmrcPayments among its
        /// payments), chosen from all of them, the one shown ticked.
        /// </summary>
        private void CreateBankFileButton_Click(object sender, RoutedEventArgs args)
        {
            var owner = System.Windows.Window.GetWindow(this);
            var dialog = new GenericHmrcPaymentSelectionListDialog(Entities.HmrcPayments.OrderBy(e => e.PeriodEndDate).ToList(), HmrcPayment)
            {
                Title = "Create Bank File",
                Instructions = "Select the HMRC payments to include in the bank file.",
                OkButtonLabel = "Continue",
                Owner = owner
            };
            if (dialog.ShowDialog() != true)
                return;

            List<HmrcPayment> payments = dialog.GetSelectedHmrcPayments().ToList();
            if (payments.Any())
                new CreateBacsFileDialog(payments, payments.Min(e => e.PayDate.Value)) { Owner = owner }.ShowDialog();
        }

        private void PayByPaymentServiceButton_Click(object sender, RoutedEventArgs args)
        {
            if (HmrcPayment != null)
                new CreatePaymentsDialog(PaymentServiceProvider.Modulr, Entities, HmrcPayment) { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>The P32 (the employer payment record) of all the payments, in a window it prints from.</summary>
        private void PrintP32Button_Click(object sender, RoutedEventArgs args)
        {
            System.Windows.Window window = new System.Windows.Window
            {
                Title = $"P32 - {Entities.Employer.Name}",
                Owner = System.Windows.Window.GetWindow(this),
                Content = new FlowDocumentReader { Document = new P32Document { context = Entities } }
            };
            this.FindWindow<MainWindow>().RegisterChildWindow(window);
            window.Show();
        }
    }
}
