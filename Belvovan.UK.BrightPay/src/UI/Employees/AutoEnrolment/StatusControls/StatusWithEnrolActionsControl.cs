/*
 * Lets a user enrol a payslip's employee in an auto-enrolment scheme, building on
 * StatusWithActionsControl with four choices: a worker category override, a scheme, a tax relief
 * method and a membership date. Each time the control becomes visible it rebuilds the scheme list
 * and prefills the other choices from the payslip. The AeBeginEnrol command repeats the scheme
 * rebuild and shows the action area. AeConfirmEnrol checks the inputs, collects the payslips to
 * act on and calls AeEnrol on each. Scheme changes pass through SchemesComboBox_SourceUpdated,
 * which either navigates to the pensions page or moves the tax relief method onto one the scheme's
 * account allows; the tax relief options view filters against the same account.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Scheme may hold an AeQualifyingScheme or one of the option objects declared below, so every
    /// reader of it type-tests before use; subclasses switch the behaviour to moving between
    /// schemes by overriding IsSwitching.
    /// </summary>
    public class StatusWithEnrolActionsControl : StatusWithActionsControl
    {
        #region Public Properties

        /// <summary>
        /// AutoFill sets this to the first category it offers, or to null when the payslip's
        /// category is neither entitled worker nor non-eligible jobholder; ConfirmEnrol passes only
        /// its Key to AeEnrol, so a null value passes a null category.
        /// </summary>
        public KeyValuePair<AeWorkerCategory, string>? OverridingAeWorkerCategory
        {
            get => (KeyValuePair<AeWorkerCategory, string>?)GetValue(OverridingAeWorkerCategoryProperty);

            set => SetValue(OverridingAeWorkerCategoryProperty, value);
        }

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty OverridingAeWorkerCategoryProperty =
        DependencyProperty.Register(
            "OverridingAeWorkerCategory",
            typeof(KeyValuePair<AeWorkerCategory, string>?),
            typeof(StatusWithEnrolActionsControl));

        #endregion
        #region Public Properties

        /// <summary>
        /// Typed as object because the schemes list mixes AeQualifyingScheme items with
        /// NoSchemesOption, NewSchemeOption, AlreadyEnrolledOption and SeparatorOption entries.
        /// </summary>
        public object Scheme
        {
            get => GetValue(SchemeProperty);

            set => SetValue(SchemeProperty, value);
        }

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty SchemeProperty =
        DependencyProperty.Register(
            "Scheme",
            typeof(object),
            typeof(StatusWithEnrolActionsControl));

        #endregion
        #region Public Properties

        public TaxReliefMethod TaxReliefMethod
        {
            get => (TaxReliefMethod)GetValue(TaxReliefMethodProperty);

            set => SetValue(TaxReliefMethodProperty, value);
        }

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty TaxReliefMethodProperty =
        DependencyProperty.Register(
            "TaxReliefMethod",
            typeof(TaxReliefMethod),
            typeof(StatusWithEnrolActionsControl));

        #endregion
        #region Public Properties

        /// <summary>
        /// Prefilled by AutoFill from AeDetermineAssessmentDate; ConfirmEnrol does nothing while it
        /// is null and rejects any date after the payslip period's end date.
        /// </summary>
        public DateTime? MembershipDate
        {
            get => (DateTime?)GetValue(MembershipDateProperty);

            set => SetValue(MembershipDateProperty, value);
        }

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty MembershipDateProperty =
        DependencyProperty.Register(
            "MembershipDate",
            typeof(DateTime?),
            typeof(StatusWithEnrolActionsControl));

        #endregion
        #region Public Properties

        /// <summary>
        /// UpdateSchemes and AutoFill cast Source back to the ObservableCollection types set in the
        /// constructor and change it in place, so a Source of any other type would make those casts
        /// throw.
        /// </summary>
        public CollectionViewSource OverridingAeWorkerCategoriesViewSource { get; set; }

        public CollectionViewSource SchemesViewSource { get; set; }

        public CollectionViewSource TaxReliefMethodOptionsViewSource { get; set; }
        #endregion
        #region Protected Properties

        /// <summary>
        /// When a subclass returns true, Enrol limits batch actions to payslips in the current
        /// scheme, ConfirmEnrol rejects the current scheme and notifies the AutoEnrolmentControl
        /// ancestor afterwards, and AutoFill passes the flag to AeDetermineAssessmentDate.
        /// </summary>
        protected virtual Boolean IsSwitching => false;

        #endregion
        #region Constructors

        public StatusWithEnrolActionsControl()
        {
            CommandBindings.Add(new CommandBinding(Commands.AeBeginEnrol, (sender, args) => Enrol()));
            // The parameter is unboxed to Boolean and becomes isBatch, so the command must be
            // raised with a boolean parameter; a null or non-boolean one throws here.
            CommandBindings.Add(new CommandBinding(Commands.AeConfirmEnrol, (sender, args) => ConfirmEnrol((Boolean)args.Parameter)));

            OverridingAeWorkerCategoriesViewSource = new CollectionViewSource { Source = new ObservableCollection<KeyValuePair<AeWorkerCategory, string>?>() };
            SchemesViewSource = new CollectionViewSource { Source = new ObservableCollection<object>() };
            // The filter reads Scheme each time it runs, so this view only reflects a new scheme
            // after View.Refresh, which SchemesComboBox_SourceUpdated calls.
            TaxReliefMethodOptionsViewSource = new CollectionViewSource { Source = Entities.TaxReliefMethodOptions };
            TaxReliefMethodOptionsViewSource.Filter += TaxReliefMethodsViewSource_Filter;

            // Rebuilding on each show picks up changes to Entities.AeQualifyingSchemes and to the
            // payslip made while the control was hidden.
            IsVisibleChanged += StatusWithEnrolActionsControl_IsVisibleChanged;
        }

        #endregion
        #region Event Handling

        protected void StatusWithEnrolActionsControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Hiding does nothing. UpdateSchemes runs first and clears Scheme, then AutoFill sets
            // the category, tax relief and date.
            if ((bool)args.NewValue)
            {
                UpdateSchemes();
                AutoFill();
            }
        }

        #endregion

        #region Public Methods and operators

        /// <summary>
        /// Rebuilding the schemes first resets Scheme to null, so each enrol starts without a
        /// selection. In switching mode the predicate passed on matches payslips enrolled in the
        /// same scheme as the current payslip.
        /// </summary>
        private void Enrol()
        {
            UpdateSchemes();

            Action = "Enrol";

            if (IsSwitching)
            {
                ShowWithIsBatchActionEnabledPredicate(e =>
                                                           e.AeEnrolment != null &&
                                                            e.AeEnrolment.Scheme == Payslip.AeEnrolment.Scheme);
            }
            else
            {
                IsActionVisible = true;
            }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        /// True only while UpdateSchemes rebuilds the list, so any SchemesComboBox_SourceUpdated
        /// call made meanwhile returns at once instead of navigating or changing the tax relief
        /// method.
        /// </summary>
        private Boolean _isInitialising;

        protected void UpdateSchemes()
        {
            _isInitialising = true;

            // Cleared before the list is emptied so no selection from the old list stays bound.
            Scheme = null;

            ObservableCollection<object> schemes = (ObservableCollection<object>)SchemesViewSource.Source;

            schemes.Clear();

            SchemesViewSource.GroupDescriptions.Clear();
            // Grouping by Account keeps each account's schemes together. The sort below uses the
            // account text, or the scheme Name when there is no account, then Name. For example, A
            // (account "X"), B (no account) and C (account "X") have keys "X", "B", "X" and come
            // out as B, A, C.
            SchemesViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Account"));

            if (Entities.AeQualifyingSchemes.Any())
            {
                foreach (AeQualifyingScheme scheme in Entities.AeQualifyingSchemes.ToList().OrderBy(e => e.Account == null ? e.Name : e.Account.ToString()).ThenBy(e => e.Name))
                {
                    schemes.Add(scheme);
                }

                // The final order is schemes, separator, NewSchemeOption, separator,
                // AlreadyEnrolledOption; with no schemes it is NoSchemesOption, separator,
                // AlreadyEnrolledOption.
                schemes.Add(new SeparatorOption { HorizontalContentAlignment = HorizontalAlignment.Left, VerticalContentAlignment = VerticalAlignment.Center });

                schemes.Add(new NewSchemeOption());
            }
            else
            {
                schemes.Add(new NoSchemesOption());
            }

            schemes.Add(new SeparatorOption { HorizontalContentAlignment = HorizontalAlignment.Left, VerticalContentAlignment = VerticalAlignment.Center });

            schemes.Add(new AlreadyEnrolledOption());

            _isInitialising = false;

            // Runs after the flag is cleared and with null args. Because Scheme is now null, this
            // call neither navigates nor changes the method; it only refreshes the tax relief
            // options.
            SchemesComboBox_SourceUpdated(this, null);
        }

        /// <summary>
        /// Returns early for deleted or detached payslips, leaving earlier values in place.
        /// Entitled workers get three category choices, non-eligible jobholders two, and any other
        /// category none, with the override cleared.
        /// </summary>
        protected virtual void AutoFill()
        {
            if (Payslip.EntityState == EntityState.Deleted || Payslip.EntityState == EntityState.Detached)
            {
                return;
            }

            ObservableCollection<KeyValuePair<AeWorkerCategory, string>?> categories = (ObservableCollection<KeyValuePair<AeWorkerCategory, string>?>)OverridingAeWorkerCategoriesViewSource.Source;

            categories.Clear();

            if (Payslip.AeWorkerCategory == AeWorkerCategory.EntitledWorker)
            {
                // Assigning inside Add makes the assessed category both the first entry and the
                // default selection.
                categories.Add(OverridingAeWorkerCategory = new KeyValuePair<AeWorkerCategory, string>(AeWorkerCategory.EntitledWorker, "Join as entitled worker (as assessed by BrightPay)"));
                categories.Add(new KeyValuePair<AeWorkerCategory, string>(AeWorkerCategory.NonEligibleJobholder, "Opt-in as non-eligible jobholder (if employee's earnings would usually qualify)"));
                categories.Add(new KeyValuePair<AeWorkerCategory, string>(AeWorkerCategory.EligibleJobholder, "Enrol as eligible jobholder (if employee's earnings would usually qualify)"));
            }
            else if (Payslip.AeWorkerCategory == AeWorkerCategory.NonEligibleJobholder)
            {
                categories.Add(OverridingAeWorkerCategory = new KeyValuePair<AeWorkerCategory, string>(AeWorkerCategory.NonEligibleJobholder, "Opt-in to scheme as non-eligible jobholder (as assessed by BrightPay)"));
                categories.Add(new KeyValuePair<AeWorkerCategory, string>(AeWorkerCategory.EligibleJobholder, "Enrol in scheme as eligible jobholder (if employee's earnings would usually qualify)"));
            }
            else
            {
                OverridingAeWorkerCategory = null;
            }

            // An employee with no National Insurance number defaults to None; any other employee
            // defaults to ReliefAtSource, which the scheme handler may then change to suit the
            // account.
            TaxReliefMethod = Payslip.Employee.NationalInsuranceNumber == null ? TaxReliefMethod.None : TaxReliefMethod.ReliefAtSource;

            MembershipDate = Payslip.AeDetermineAssessmentDate(IsSwitching);
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        [SuppressMessage("ReSharper", "UnusedMethodOutputValue.Local")]
        internal void SchemesComboBox_SourceUpdated(Object sender, DataTransferEventArgs args)
        {
            if (_isInitialising)
            {
                return;
            }

            // Args is null only for the call from UpdateSchemes; otherwise marking the event
            // handled stops it routing further up.
            if (args != null)
            {
                args.Handled = true;
            }

            // Either option sends the user to Pensions. Inside an AutoEnrolmentDialog the dialog's
            // callback navigates and the dialog closes; elsewhere the navigator found from this
            // control does it. Returning skips the tax relief checks, and Scheme keeps the option
            // object.
            if (Scheme is NoSchemesOption || Scheme is NewSchemeOption)
            {
                if (Window.GetWindow(this) is AutoEnrolmentDialog dialog)
                {
                    dialog.NavigateCallback("Pensions");

                    dialog.Close();
                }
                else
                {
                    this.FindNavigator().Navigate(Dispatcher, "Pensions");
                }

                return;
            }

            Boolean updated = false;

            // Moves TaxReliefMethod onto a method the scheme's account allows. For example, if the
            // method is ReliefAtSource and the account allows only net pay, it becomes
            // NetPayArrangement. If the account allows neither, it falls back to None.
            // Schemes without an account leave the method as it is.
            if (Scheme is AeQualifyingScheme scheme && scheme.Account != null)
            {
                if (TaxReliefMethod != TaxReliefMethod.None && !scheme.Account.IsTaxReliefAtSourceAllowed && !scheme.Account.IsNetPayArrangementAllowed)
                {
                    TaxReliefMethod = TaxReliefMethod.None;

                    updated = true;
                }
                else if (TaxReliefMethod == TaxReliefMethod.ReliefAtSource && (!scheme.Account.IsTaxReliefAtSourceAllowed || scheme.Account.DefaulTaxReliefMethod == TaxReliefMethod.NetPayArrangement))
                {
                    TaxReliefMethod = TaxReliefMethod.NetPayArrangement;

                    updated = true;
                }
                else if (TaxReliefMethod == TaxReliefMethod.NetPayArrangement && (!scheme.Account.IsNetPayArrangementAllowed || scheme.Account.DefaulTaxReliefMethod == TaxReliefMethod.ReliefAtSource))
                {
                    TaxReliefMethod = TaxReliefMethod.ReliefAtSource;

                    updated = true;
                }
            }

            // Re-runs the filter against the current Scheme even when the method is unchanged, so
            // disallowed options disappear.
            TaxReliefMethodOptionsViewSource.View.Refresh();

            if (updated)
            {
                // HACK: this is actually to force an update on the user interface but should not be necessary - it is probably a problem with how the ComboBox is setup with the TaxReliefMethodOption
                try
                {
                    this.FindDescendant<ComboBox>(e => e.Name == "TaxReliefMethodComboBox")
                        .GetBindingExpression(Selector.SelectedValueProperty).UpdateTarget();
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// The steps run in order: check inputs, check the date, reject the current scheme when
        /// switching, pick payslips, warn about missing National Insurance numbers, then enrol.
        /// </summary>
        private void ConfirmEnrol(Boolean isBatch = false)
        {
            // Failing validation or an empty date returns without a message.
            if (!this.Validate(false) || !MembershipDate.HasValue)
            {
                return;
            }

            // A date one day after the period's end date is rejected; the end date itself is
            // accepted.
            if (MembershipDate > Payslip.Period.EndDate)
            {
                Windows.MessageDialog dialog = new Windows.MessageDialog { Title = "BrightPay 2025/26", Message = "Please enter or select a valid enrolment date that is not in a future pay period." };

                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();

                return;
            }

            if (IsSwitching)
            {
                // Compares by reference with the payslip's current scheme, and only when both are
                // set.
                if (Scheme != null && Payslip?.AeEnrolment?.Scheme != null &&  Scheme == Payslip.AeEnrolment.Scheme)
                {
                    Windows.MessageDialog dialog = new Windows.MessageDialog { Title = "BrightPay 2025/26", Message = Payslip.Employee.FullName + " is already enrolled in the scheme '" + Payslip.AeEnrolment.Scheme.Description + "'." };

                    dialog.Owner = Window.GetWindow(this);
                    dialog.ShowDialog();

                    return;
                }
            }

            // The button label is "Switch" when switching; otherwise MustEnrol gives "Enrol",
            // CanOptIn "Opt In", MustReenrol "Re-enrol" and any other status "Join". For example,
            // a CanOptIn payslip shows "Opt In Selected Employees". A null result means the user
            // cancelled, and nothing is changed.
            var payslips = GetPayslips(isBatch, "Select the employees to be " + (IsSwitching ? "switched to" : "enrolled in") + " " + GetSchemeDescription() + ".", (IsSwitching ? "Switch" : Payslip.AeStatus == AeStatus.MustEnrol ? "Enrol" : Payslip.AeStatus == AeStatus.CanOptIn ? "Opt In" : Payslip.AeStatus == AeStatus.MustReenrol ? "Re-enrol" : "Join") + " Selected Employees",
                true, IsSwitching ? (Func<Payslip, bool>)(e => e.AeEnrolment != null &&
                                                               e.AeEnrolment.Scheme == Payslip.AeEnrolment.Scheme) : null);

            if (payslips != null)
            {
                AeQualifyingScheme scheme = Scheme as AeQualifyingScheme;

                // Any selection that is not a qualifying scheme, such as AlreadyEnrolledOption,
                // enrols with no relief (None) and a null scheme.
                TaxReliefMethod taxReliefMethod = scheme != null ? TaxReliefMethod : TaxReliefMethod.None;

                // Checks every selected payslip but names only the first employee without a
                // National Insurance number; answering No or closing the dialog stops the
                // enrolment for all of them.
                if (taxReliefMethod == TaxReliefMethod.ReliefAtSource && payslips.Any(e => e.Employee.NationalInsuranceNumber == null))
                {
                    var dialog = new Windows.YesNoDialog { Title = "BrightPay 2025/26", Message = string.Format("{0} does not have a National Insurance number and so should not be entitled to tax relief at source.", payslips.First(e => e.Employee.NationalInsuranceNumber == null).Employee.FullName),
                                                            AdditionalInformation = "Do you want to continue?" };

                    dialog.Owner = Window.GetWindow(this);

                    if (!dialog.ShowDialog().GetValueOrDefault())
                    {
                        return;
                    }
                }

                foreach (Payslip payslip in payslips)
                {
                    // All selected payslips get the same date, scheme, method and category key;
                    // the key is null when there is no override.
                    payslip.AeEnrol(MembershipDate.Value, scheme, taxReliefMethod, OverridingAeWorkerCategory?.Key);
                }

                // Runs once after the loop, and only when the scheme has an account.
                scheme?.Account?.RefreshEnrolmentSubmissionStatus(true);

                if (IsSwitching)
                {
                    this.FindAncestor<AutoEnrolmentControl>()?.OnPayslipAeStatusChanged();
                }
            }
        }

        private String GetSchemeDescription()
        {
            // A standalone scheme is described by its quoted name; otherwise the description adds
            // the account's lower-cased scheme alias, the account name, the lower-cased reference
            // alias and the reference. Anything else gives an empty string.
            if (Scheme is AeQualifyingScheme)
            {
                AeQualifyingScheme scheme = (AeQualifyingScheme)Scheme;

                return scheme.IsStandalone ? $"'{scheme.Name}'" : $"the {scheme.Account.SchemeAlias.ToLower()} '{scheme.Name}' of the {scheme.Account.Name} account with {scheme.Account.ReferenceAlias.ToLower()} '{scheme.Account.Reference}'";
            }

            return "";
        }

        /// <summary>
        /// Accepts everything when there is no scheme or account, or when either Shift key is down
        /// at the moment the view refreshes. Otherwise relief at source and net pay are shown only
        /// if the account allows them, and every other option, such as None, is always shown. Items
        /// are cast to TaxReliefMethodOption.
        /// </summary>
        private void TaxReliefMethodsViewSource_Filter(object sender, FilterEventArgs args)
        {
            AeQualifyingScheme scheme = Scheme as AeQualifyingScheme;

            if (scheme == null || scheme.Account == null)
            {
                args.Accepted = true;

                return;
            }

            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                args.Accepted = true;

                return;
            }

            if (((TaxReliefMethodOption)args.Item).Key == TaxReliefMethod.ReliefAtSource)
            {
                args.Accepted = scheme.Account.IsTaxReliefAtSourceAllowed;
            }
            else if (((TaxReliefMethodOption)args.Item).Key == TaxReliefMethod.NetPayArrangement)
            {
                args.Accepted = scheme.Account.IsNetPayArrangementAllowed;
            }
            else
            {
                args.Accepted = true;
            }
        }
        #endregion
    }

    /// <summary>
    /// These carry no data; code matches Scheme against them by type, so each rebuild can add fresh
    /// instances.
    /// </summary>
    internal class NoSchemesOption
    {
        public NoSchemesOption()
        {
        }
    }

    internal class NewSchemeOption
    {
        public NewSchemeOption()
        {
        }
    }

    internal class AlreadyEnrolledOption
    {
        public AlreadyEnrolledOption()
        {
        }
    }

    /// <summary>
    /// A disabled ComboBoxItem that draws a one-pixel rule and cannot be selected; FindResource in
    /// the constructor must find "CcccccBrush" or construction fails.
    /// </summary>
    internal class SeparatorOption : ComboBoxItem
    {
        public SeparatorOption()
        {
            Content = new Rectangle { Width = 391, Height = 1, Margin = new Thickness(0, 4, 0, 4), Fill = (System.Windows.Media.Brush)FindResource("CcccccBrush") };

            IsEnabled = false;
        }
    }
}
