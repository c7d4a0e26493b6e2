/*
 * Adds the 'Right to Opt-in or Join' letter workflow on top of the postponement status view. The
 * constructor binds each letter command to a handler. The Can-enrol letter command opens the
 * letter action. The print, export, email and self-service commands each validate the control,
 * gather one payslip or a batch that leaves out non-enrolled workers, and open the matching
 * dialog. Other handlers mark or unmark the letter as sent, or save pending edits before opening
 * the reminders dialog. Whether postponement is allowed is worked out from the payslip when the
 * control first loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Pensions;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
  public class StatusWithOptInOrJoinActionsControl : StatusWithPostponeActionsControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public StatusWithOptInOrJoinActionsControl()
    {
      CommandBindings.Add(new CommandBinding(Commands.AeBeginCanEnrolLetter, (sender, args) => Print()));
      // Each of these handlers casts the command parameter straight to bool, so the commands must
      // be raised with a boolean isBatch parameter. A null or missing parameter throws.
      CommandBindings.Add(new CommandBinding(Commands.AeMarkLetterAsDelivered, (sender, args) => MarkNotificationSent((bool)args.Parameter)));
      CommandBindings.Add(new CommandBinding(Commands.AeUnmarkLetterAsDelivered, (sender, args) => UnmarkNotificationSent((bool)args.Parameter)));
      CommandBindings.Add(new CommandBinding(Commands.AeTurnOffLetterReminder, (sender, args) => TurnOffLetterReminder()));
      CommandBindings.Add(new CommandBinding(Windows.Commands.Print, (sender, args) => ConfirmPrint((bool)args.Parameter)));
      CommandBindings.Add(new CommandBinding(Windows.Commands.Export, (sender, args) => ConfirmExport((bool)args.Parameter)));
      CommandBindings.Add(new CommandBinding(Windows.Commands.SendAsEmail, (sender, args) => ConfirmSendAsEmail((bool)args.Parameter)));
      CommandBindings.Add(new CommandBinding(Belvovan.BrightPay.Cloud.Wpf.Commands.CloudAddToSelfService, (sender, args) => ConfirmAddToSelfService((bool)args.Parameter)));
      // Postponement eligibility is computed on Loaded, not in the constructor. The handler
      // detaches itself, so it runs only on the first load.
      Loaded += UserControl_Loaded;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
      Loaded -= UserControl_Loaded;
      // Sets the flag inherited from StatusWithPostponeActionsControl, which the markup can bind
      // to.
      IsPostponementAllowed = PensionsUI.PayslipAeOptInOrJoinPostponementAllowed(Payslip);
    }

    // ==============================================================================================================
    // Private Methods
    // ==============================================================================================================

    private void Print()
    {
      Action = "Print";
      // Opens the print action and passes the same filter the confirm handlers give GetPayslips,
      // which leaves out non-enrolled workers.
      ShowWithIsBatchActionEnabledPredicate(e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled);
    }

    private void ConfirmPrint(bool isBatch = false)
    {
      // Returns early when validation of this control fails, before any payslips are gathered.
      if (!this.Validate())
        return;
      var payslips = GetPayslips(isBatch, predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled);
      // A null result and an empty selection are handled the same way: no dialog opens.
      if (payslips == null || payslips.Count == 0)
        return;
      var dialog = new PrintLettersDialog(payslips, PensionsUI.AELetterName(PensionsLetterType.RightToOptInOrJoin));
      dialog.DataContext = null;
      // The title names the employee only when exactly one payslip is chosen; two or more get the
      // plural title. The export and email handlers follow the same pattern.
      dialog.Title = (payslips.Count == 1) ? ("Print 'Right to Opt-in or Join' Letter - " + payslips[0].Employee.FullName) : "Print 'Right to Opt-in or Join' Letters";
      dialog.OwnerControl = this;
      dialog.ShowDialog();
    }

    private void ConfirmExport(bool isBatch = false)
    {
      if (!this.Validate())
        return;
      var payslips = GetPayslips(isBatch, predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled);
      if (payslips == null || payslips.Count == 0)
        return;
      // Same flow as printing, but opens the PDF creation dialog for the same letter type.
      var dialog = new CreatePdfLettersDialog(payslips, PensionsUI.AELetterName(PensionsLetterType.RightToOptInOrJoin));
      dialog.DataContext = null;
      dialog.Title = (payslips.Count == 1) ? ("Create PDF 'Right to Opt-in or Join' Letter - " + payslips[0].Employee.FullName) : "Create PDF 'Right to Opt-in or Join' Letters";
      dialog.OwnerControl = this;
      dialog.ShowDialog();
    }

    private void ConfirmSendAsEmail(bool isBatch = false)
    {
      if (!this.Validate())
        return;
      var payslips = GetPayslips(isBatch, predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled);
      // Email also requires IsEmailActionAllowed to approve the gathered payslips. Unlike print
      // and export, no letter name is passed to the dialog.
      if (payslips == null || payslips.Count == 0 || !IsEmailActionAllowed(payslips))
        return;
      var dialog = new EmailLettersDialog(payslips);
      dialog.Title = (payslips.Count == 1) ? ("Email 'Right to Opt-in or Join' Letter - " + payslips[0].Employee.FullName) : "Email 'Right to Opt-in or Join' Letters";
      dialog.OwnerControl = this;
      dialog.ShowDialog();
    }

    private void ConfirmAddToSelfService(bool isBatch = false)
    {
      if (!this.Validate())
        return;
      var payslips = GetPayslips(isBatch, predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled);
      // Self Service additionally requires IsSelfServiceActionAllowed to approve the gathered
      // payslips.
      if (payslips == null || payslips.Count == 0 || !IsSelfServiceActionAllowed(payslips))
        return;
      // Seeds the dialog with the earliest availability date among the employees. Nullable Min
      // skips nulls, so dates of 5 May, null and 1 June give 5 May, and the result is null only
      // when every date is null.
      var availabilityDate = payslips.Min(e => e.Employee.CloudAeNejLetterAvailabilityDate);
      var dialog = new SelfServiceLettersDialog(payslips, availabilityDate);
      dialog.Title = (payslips.Count == 1) ? ("Make 'Right to Opt-in or Join' Letter Available on Self Service - " + payslips[0].Employee.FullName) : "Make 'Right to Opt-in or Join' Letters Available on Self Service";
      dialog.OwnerControl = this;
      // Cancelling or closing the dialog leaves every availability date unchanged.
      if (!dialog.ShowDialog().GetValueOrDefault())
        return;
      var selectedPayslips = dialog.GetSelectedPayslips();
      if (!selectedPayslips.Any())
        return;
      // Writes the chosen date to each selected employee; a null date withdraws the letter. All
      // changes are then saved in one call.
      foreach (var payslip in selectedPayslips)
        payslip.Employee.CloudAeNejLetterAvailabilityDate = dialog.AvailabilityDate;
      Entities.SaveChanges();
      // Skip(1).Any() is true for two or more selected employees, which picks the plural wording
      // without counting the whole selection.
      var lettersDescription = selectedPayslips.Skip(1).Any() ? "'Right to Opt-in or Join' letters for the selected employees" : $"The 'Right to Opt-in or Join' letter for {selectedPayslips.First().Employee.FullName}";
      // Reports either the new start date, formatted as day and month such as "7 June", or the
      // withdrawal when the date was cleared. It also notes that the change only takes effect at
      // the next synchronisation.
      var informationDialog = new MessageDialog
      {
        Title = "BrightPay 2025/26",
        Message = dialog.AvailabilityDate != null
          ? $"{lettersDescription} will be made available on Self Service from {dialog.AvailabilityDate.Value.ToString("d MMMM")} onwards."
          : $"{lettersDescription} will no longer be available on Self Service.",
        AdditionalInformation = $"This change will take effect the next time '{Entities.Employer.Name}' is synchronised to BrightPay Connect.",
        Owner = Window.GetWindow(this)
      };
      informationDialog.ShowDialog();
    }

    private void MarkNotificationSent(bool isBatch = false)
    {
      // Offers only employees whose letter is not yet marked as sent, so nobody is marked twice.
      // The unmark handler uses the reverse test.
      var payslips = GetPayslips(isBatch, text: "Select which employees you have provided with information about the right to opt in to or join a qualifying scheme.", buttonText: "Continue", predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled && !e.Employee.IsAeNejLetterSent);
      if (payslips == null || payslips.Count == 0)
        return;
      // Each payslip records its own letter status; this method calls no SaveChanges.
      foreach (var payslip in payslips)
        payslip.AeSetNejLetterStatus(true);
    }

    private void UnmarkNotificationSent(bool isBatch = false)
    {
      var payslips = GetPayslips(isBatch, text: "Select which employees you have not provided with information about the right to opt in to or join a qualifying scheme.", buttonText: "Continue", predicate: e => e.AeWorkerCategory != AeWorkerCategory.NonEnrolled && e.Employee.IsAeNejLetterSent);
      if (payslips == null || payslips.Count == 0)
        return;
      foreach (var payslip in payslips)
        payslip.AeSetNejLetterStatus(false);
    }

    private void TurnOffLetterReminder()
    {
      // Saves any pending edits before the reminders dialog opens on the employer. When there are
      // no changes, no save is made.
      if (Entities.HasChanges())
        Entities.SaveChanges();
      var dialog = new AutoEnrolmentRemindersDialog { DataContext = Entities.Employer, Owner = Window.GetWindow(this) };
      dialog.ShowDialog();
    }
  }
}
