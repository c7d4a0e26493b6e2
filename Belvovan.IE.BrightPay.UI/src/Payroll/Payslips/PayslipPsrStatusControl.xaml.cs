/*
 * Backs a payslip's PSR status view. Whenever a binding target updates, it recomputes the
 * DateAccepted dependency property from the payslip in DataContext. Its two command handlers open
 * modal dialogs, one for sending a PSR and one for viewing PSR logs. All three use the pre-paying
 * payslip when GetPrePayingPayslip returns one, and otherwise the bound payslip, so the shown date
 * and both dialogs refer to the same payslip and period.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.UI.PayeMod;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// Interaction logic for PayslipPsrStatusControl.xaml
  /// </summary>
  public partial class PayslipPsrStatusControl : UserControl
  {
    #region Dependency properties

    /// <summary>
    /// DateAccepted
    /// </summary>
    /// <value>The date accepted.</value>
    public DateTime DateAccepted
    {
      get {   return (DateTime)GetValue(PayslipPsrStatusControl.DateAcceptedProperty);   }
      set {   SetValue(PayslipPsrStatusControl.DateAcceptedProperty, value);   }
    }

    /// <summary>
    /// DateAcceptedProperty
    /// </summary>
    /// <returns>DependencyProperty</returns>
    public static readonly DependencyProperty DateAcceptedProperty = DependencyProperty.Register("DateAccepted", typeof(DateTime), typeof(PayslipPsrStatusControl));

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public PayslipPsrStatusControl()
    {
      InitializeComponent();
    }

    #endregion

    #region Event handlers

    private void FrameworkElement_OnTargetUpdated(object sender, DataTransferEventArgs args)
    {
      // The event is marked handled so it is not raised further up the element tree.
      args.Handled = true;


      // Uses an as-cast, so a DataContext that is null or not a Payslip resets the date instead of
      // throwing.
      var payslip = DataContext as Payslip;

      if (payslip != null)
      {
        // Associations lacking either date are skipped, and among the rest the latest DateSent
        // wins; for example, with accepted sends on day 3 and day 10, the day 10 acceptance date
        // is used.
        var association = (payslip.GetPrePayingPayslip() ?? payslip).PsrAssociations.Where(e => e.DateSent.HasValue && e.DateAccepted.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();

        // With no matching association, the property falls back to default(DateTime), which is
        // DateTime.MinValue.
        DateAccepted = association?.DateAccepted ?? default(DateTime);
      }
      else
        DateAccepted = default(DateTime);
    }

    private void Send_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;

      var owner = Window.GetWindow(this);

      // The period comes from the payslip that GetPayslip resolves, which may be the pre-paying
      // one rather than the bound one.
      var window = new SendPsrDialog(GetPeriod(), false);

      window.Owner = owner;
      // Owner is set before ShowDialog so the modal dialog belongs to the hosting window, and
      // ShowDialog blocks until it closes.
      window.ShowDialog();
    }

    private void Logs_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;

      var owner = Window.GetWindow(this);

      var window = new PsrLogsDialog(GetPeriod(), PsrLogsDialogBehaviour.AutoSelectLatestResponseWithPayslip, GetPayslip());

      window.Owner = owner;
      window.ShowDialog();
    }

    #endregion

    #region Private methods

    private Payslip GetPayslip()
    { 
      // Unlike the update handler, this uses a direct cast, so the command handlers assume the
      // DataContext is a Payslip.
      var payslip = (Payslip) DataContext;
      return payslip.GetPrePayingPayslip() ?? payslip;
    }

    private Period GetPeriod()
    { 
      return GetPayslip().Period;
    }

    #endregion
  }
}
