using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employers;
using Belvovan.UK.BrightPay.UI.Pensions;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;
using Microsoft.Win32;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// The employer menu: the preferences, the imports, the file's pension schemes, holiday funds
    /// and auto enrolment accounts, each opened over the main window with the open file's records.
    /// </summary>
    public partial class MainControl
    {
        /// <summary>
        /// The enrolments and contributions screens ask for the setup check wherever they are shown.
        /// </summary>
        static MainControl()
        {
            CommandManager.RegisterClassCommandBinding(typeof(MainControl), new CommandBinding(Commands.AeValidateSetup, AeValidateSetup_Executed));
        }

        private void Preferences_Click(object sender, RoutedEventArgs args)
        {
            new PreferencesDialog { Context = Entities, Owner = GetWindow(this) }.ShowDialog();
        }

        private void AdvancedPreferences_Click(object sender, RoutedEventArgs args)
        {
            new AdvancedPreferencesDialog { Context = Entities, Owner = GetWindow(this) }.ShowDialog();
        }

        private void About_Click(object sender, RoutedEventArgs args)
        {
            new AboutDialog { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ImportFromFps_Click(object sender, RoutedEventArgs args)
        {
            string[] files = ChooseFiles("FPS files (*.xml)|*.xml|All files (*.*)|*.*", false);
            if (files != null)
                new ImportFromFpsDialog(FpsReader.Read(files[0])) { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ImportFrom12Pay_Click(object sender, RoutedEventArgs args)
        {
            string[] files = ChooseFiles(null, true);
            if (files != null)
                new ImportFrom12PayDialog(files, AskImportYearToDateTotals()) { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ImportFromHmrcBpt_Click(object sender, RoutedEventArgs args)
        {
            string[] files = ChooseFiles(null, false);
            if (files != null)
                new ImportFromHmrcBptDialog(files[0], AskImportYearToDateTotals()) { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ImportFromMoneysoft_Click(object sender, RoutedEventArgs args)
        {
            string[] files = ChooseFiles(null, true);
            if (files != null)
                new ImportFromMoneysoftDialog(files) { Owner = GetWindow(this) }.ShowDialog();
        }

        private void ImportFromQtac_Click(object sender, RoutedEventArgs args)
        {
            string[] files = ChooseFiles(null, false);
            if (files != null)
                new ImportFromQtacDialog(files[0], AskImportYearToDateTotals()) { Owner = GetWindow(this) }.ShowDialog();
        }

        private string[] ChooseFiles(string filter, bool isMultiselect)
        {
            var dialog = new OpenFileDialog { Filter = filter ?? "All files (*.*)|*.*", Multiselect = isMultiselect };
            return dialog.ShowDialog(GetWindow(this)) == true ? dialog.FileNames : null;
        }

        private bool AskImportYearToDateTotals()
        {
            return new YesNoDialog { Title = "Import", Message = "Do you want to import the employees' year-to-date totals?", Owner = GetWindow(this) }.ShowDialog() == true;
        }

        private void PensionSchemes_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            if (args.OriginalSource != sender)
                return;

            FillMenu((MenuItem)sender, Entities.PensionSchemes.ToList().Select(scheme => CreateMenuItem(scheme.Name, null,
                    CreateMenuItem("Name and Earnings Band", () => ShowPensionScheme(scheme)),
                    CreateMenuItem("Type, Payment and Usage", () => new PensionSchemeDialog { DataContext = scheme, Owner = GetWindow(this) }.ShowDialog()))),
                CreateMenuItem("New Pension Scheme", () => ShowPensionScheme(AddNew(Entities.PensionSchemes, new PensionScheme()))));
        }

        private void ShowPensionScheme(PensionScheme scheme)
        {
            ShowScreen("Pension Scheme", new Pensions.PensionSchemeControl(), scheme, ApplicationCommands.Save, Belvovan.Windows.Commands.Revert);
        }

        private void HolidayFunds_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            if (args.OriginalSource != sender)
                return;

            FillMenu((MenuItem)sender, Entities.HolidayFunds.ToList().Select(fund => CreateMenuItem(fund.Name, () => ShowHolidayFund(fund))),
                CreateMenuItem("New Holiday Fund", () => ShowHolidayFund(AddNew(Entities.HolidayFunds, new HolidayFund()))));
        }

        private void ShowHolidayFund(HolidayFund fund)
        {
            ShowScreen("Holiday Fund", new HolidayFundControl(), fund, ApplicationCommands.Save, Belvovan.Windows.Commands.Revert);
        }

        private void AeAccounts_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            if (args.OriginalSource != sender)
                return;

            FillMenu((MenuItem)sender, Entities.AeAccounts.ToList().Select(account => CreateMenuItem(account.Name, null,
                CreateMenuItem("Account Details", () => ShowScreen(account.Name, new AeAccountControl(), account, ApplicationCommands.Save, Belvovan.Windows.Commands.Revert)),
                CreateMenuItem("Enrolments", () => ShowScreen(account.Name + " Enrolments", new EnrolmentsControl(), account,
                    Commands.AeEnrolmentSubmission, Commands.AePollSubmission, Commands.AeViewSubmissionErrors, Commands.AeResetSubmission,
                    Commands.MarkAsSent, Commands.UnmarkAsSent, Commands.AeViewSubmissionLogs)),
                CreateContributionsMenuItem(account))),
                CreateMenuItem("New Account", null, Enum.GetValues(typeof(AeAccountType)).Cast<AeAccountType>().Select(type => CreateMenuItem(type.GetDescription(), () =>
                    ShowScreen(type.GetDescription(), new AeAccountControl(), AddNew(Entities.AeAccounts, new AeAccount { Type = type, Context = Entities }), ApplicationCommands.Save, Belvovan.Windows.Commands.Revert))).ToArray()));
        }

        /// <summary>
        /// The account's contributions submissions, one a pay period, made when the menu opens.
        /// </summary>
        private MenuItem CreateContributionsMenuItem(AeAccount account)
        {
            MenuItem menuItem = CreateMenuItem("Contributions", null, new MenuItem());
            menuItem.SubmenuOpened += (sender, args) =>
            {
                if (args.OriginalSource == sender)
                    FillMenu(menuItem, account.GetContributionsSubmissions().Select(submission => CreateMenuItem(submission.IPeriod.ToString(), () =>
                        ShowScreen(account.Name + " Contributions", new ContributionsSubmissionControl(), submission,
                            Commands.AeContributionsSubmission, Commands.AePollSubmission, Commands.AeViewSubmissionErrors, Commands.AeResetSubmission,
                            Commands.MarkAsSent, Commands.UnmarkAsSent, Commands.AeViewChanges, Commands.AeViewSubmissionLogs))));
            };
            return menuItem;
        }

        /// <summary>
        /// Shows a screen in a dialog with a button for each command it handles. A record's screen
        /// (a state tracking control) is held by a StateTrackingDialog, which saving or reverting closes.
        /// </summary>
        private void ShowScreen(string title, FrameworkElement screen, object dataContext, params RoutedUICommand[] commands)
        {
            var buttons = new WrapPanel { Margin = new Thickness(6) };
            foreach (RoutedUICommand command in commands)
                buttons.Children.Add(new Button { Content = command.Text, Command = command, CommandTarget = screen, Margin = new Thickness(0, 0, 6, 0) });
            DockPanel.SetDock(buttons, Dock.Bottom);

            System.Windows.Window window = screen is Belvovan.Windows.Controls.StateTrackingUserControl
                ? new Belvovan.UK.BrightPay.Controls.StateTrackingDialog()
                : new Belvovan.UK.BrightPay.Controls.Window();
            window.Title = title;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.Owner = GetWindow(this);
            window.Content = new ScreenPanel { Navigator = Navigator, Children = { buttons, screen } };
            window.CommandBindings.Add(new CommandBinding(Commands.AeValidateSetup, AeValidateSetup_Executed));
            screen.DataContext = dataContext;
            window.ShowDialog();
        }

        /// <summary>
        /// Run by the enrolments and contributions screens with their account when its setup does
        /// not match the provider's.
        /// </summary>
        private static void AeValidateSetup_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            using (var dialog = new NestValidateSetupDialog((AeAccount)args.Parameter) { Owner = GetWindow((DependencyObject)sender) })
                dialog.ShowDialog();
        }

        /// <summary>
        /// The content of a screen's dialog: through it the screen finds the main control's
        /// navigator, e.g. to go to a submission's pay period or the address of a record it has added.
        /// </summary>
        private class ScreenPanel : DockPanel, INavigator
        {
            public Navigator Navigator { get; set; }
        }

        private static T AddNew<T>(ObjectSet<T> set, T item) where T : class
        {
            set.AddObject(item);
            return item;
        }

        private static void FillMenu(MenuItem menu, IEnumerable<MenuItem> items, params MenuItem[] more)
        {
            menu.Items.Clear();
            foreach (MenuItem item in items.Concat(more))
                menu.Items.Add(item);
        }

        private static MenuItem CreateMenuItem(object header, Action click, params MenuItem[] items)
        {
            var menuItem = new MenuItem { Header = header };
            foreach (MenuItem item in items)
                menuItem.Items.Add(item);
            if (click != null)
                menuItem.Click += (sender, args) => { args.Handled = true; click(); };
            return menuItem;
        }
    }
}
