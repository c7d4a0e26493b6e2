/*
 * Handles the RPN popup's commands for the Period bound as DataContext. Each handler marks the
 * event handled and opens a modal dialog owned by the hosting window, for retrieving and creating
 * RPNs, updating from RPNs, or showing the RPN update log. The log command first checks
 * Entities.RpnActions and, when it is empty, shows a message instead.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.UI.PayeMod;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
  /// <summary>
  /// Interaction logic for RpnPopupControl.xaml
  /// </summary>
  public partial class RpnPopupControl : Controls.UserControl
  {
    #region Private properties

    private Period Period
    {
      // Uses a direct cast, so reading this property assumes the DataContext is a Period at the
      // moment a command runs.
      get { return (Period) DataContext; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public RpnPopupControl()
    {
      InitializeComponent();
    }
    

    #endregion

    #region Event handlers

    private void RetrieveAndCreateRpns_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;

      var owner = Window.GetWindow(this);

      var window = new RetrieveAndCreateRpnsDialog(Period);
      window.Owner = owner;
      window.ShowDialog();
    }

    private void UpdateFromRpns_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;

      var owner = Window.GetWindow(this);

      // The command parameter is passed on only when it is a string; any other parameter becomes
      // null.
      var window = new UpdateFromRpnsDialog(Period, args.Parameter as string);

      window.Owner = owner;
      window.ShowDialog();
    }

    private void RpnUpdateLog_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;

      // With no recorded RPN actions, an explanatory message is shown instead of an empty actions
      // dialog.
      if (!Entities.RpnActions.Any())
      {
        // The variable is typed as Dialog to set the shared members, then cast back to
        // MessageDialog to set Message.
        Dialog dialog = new MessageDialog();

        dialog.Title = "BrightPay 2025";

        ((MessageDialog) dialog).Message = "There have not yet been any updates from RPNs in the 2025 tax year.";
        dialog.Owner = Window.GetWindow(this);

        dialog.ShowDialog();

        // Returning here stops the log dialog from also opening after the message closes.
        return;
      }

      var owner = Window.GetWindow(this);
      var window = new RpnActionsDialog();

      window.Owner = owner;
      window.ShowDialog();
    }

    #endregion
  }
}
