/*
 * Builds a grouped drop-down list of nominal ledger mapping targets for one ledger item. The
 * constructor wraps an observable collection in a CollectionViewSource grouped by each entry's
 * Grouping text. On the first Loaded event, the handler reads the entities from the hosting
 * window. It then fills the list with addition, rate and withdrawal options for a non-credit item,
 * or deduction, pension and contribution options for a credit item, and ends with a removal entry.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    public partial class NominalLedgerUserItemControl
    {
        /// <summary>
        /// Its Source is always the ObservableCollection set in the constructor, which the Loaded
        /// handler casts back to add items.
        /// </summary>
        public System.Windows.Data.CollectionViewSource ViewSource { get; }

        public NominalLedgerUserItemControl()
        {
            ViewSource = new System.Windows.Data.CollectionViewSource
            {
                Source = new System.Collections.ObjectModel.ObservableCollection<Windows.ComboBoxDataWithGrouping>()
            };

            // Each distinct Grouping string, such as "Hourly rates", becomes one group, so entries
            // sharing a string appear together under it.
            ViewSource.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(nameof(ComboBoxDataWithGrouping.Grouping)));

            // The view is created before InitializeComponent, so it already exists while the XAML
            // loads.
            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Ensure that we only load the additional and deduction types once because this event can be raised multiple times when changing tabs
            this.Loaded -= UserControl_Loaded;

            // Entities are only found when the hosting window is the app's own Window type; any
            // other host, or none, gives null.
            Entities entities = (System.Windows.Window.GetWindow(this) as Belvovan.UK.BrightPay.Controls.Window)?.Entities;

            // The handler is already detached, so returning here leaves the list empty, without
            // even the removal entry, for the life of the control.
            if (entities == null)
                return;

            var source = (System.Collections.ObjectModel.ObservableCollection<ComboBoxDataWithGrouping>)ViewSource.Source;

            // When the data context is not a NominalLedgerItem, no types are added, but the
            // removal entry below still is.
            if (DataContext is NominalLedgerItem item)
            {
                const string groupingAdditions = "Addition types", groupingHourlyRates = "Hourly rates", groupingDailyRates = "Daily rates", groupingDeductions = "Deduction types", groupingAeScheme = "Pension scheme employee contribution", groupingSavingsScheme = "Savings scheme contributions", groupingSavingsSchemeWithdrawals = "Savings scheme withdrawals";

                // Build the available nominal account type list

                if (!item.Type.IsCredit())
                {
                    // Add the current list of applicable addition types

                    foreach (var additionType in NominalLedgerItem.GetApplicableAdditionTypes(entities))
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(AdditionType)}:{additionType.Name}", additionType.Name, groupingAdditions) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/addition-type-16x16.png")) });

                    // Values take the form "Kind:key". Addition and deduction types are keyed by
                    // name and the rest by Guid, so an hourly rate gives "HourlyRate:" followed by
                    // its Guid.
                    foreach (var rate in NominalLedgerItem.GetApplicableHourlyRates(entities))
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(HourlyRate)}:{rate.Guid}", rate.Description, groupingHourlyRates) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/hourly-rate-16x16.png")) });

                    foreach (var rate in NominalLedgerItem.GetApplicableDailyRates(entities))
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(DailyRate)}:{rate.Guid}", rate.Description, groupingDailyRates) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/daily-rate-16x16.png")) });

                    // Savings schemes are listed on both sides; the withdrawal and contribution
                    // prefixes keep their values distinct.
                    foreach (var scheme in entities.SavingsSchemes)
                        source.Add(new ComboBoxDataWithGrouping($"SavingsSchemeWithdrawal:{scheme.Guid}", $"{scheme.Name} - withdrawal", groupingSavingsSchemeWithdrawals) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/savings-scheme-16x16.png")) });
                }
                else
                {
                    // Add the current list of applicable deduction types

                    foreach (var deductionType in NominalLedgerItem.GetApplicableDeductionTypes(entities))
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(DeductionType)}:{deductionType.Name}", deductionType.Name, groupingDeductions) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/deduction-type-16x16.png")) });

                    // Accounts, qualifying schemes and pension schemes all share one group, so
                    // they appear under a single header.
                    foreach (var account in entities.AeAccounts)
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(AeAccount)}:{account.Guid}", account.Name, groupingAeScheme) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/pension-scheme-16x16.png")) });

                    // Qualifying schemes with an AeAccountId are skipped, so only unlinked schemes
                    // are listed next to the accounts above.
                    foreach (var scheme in entities.AeQualifyingSchemes.Where(e => !e.AeAccountId.HasValue))
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(AeQualifyingScheme)}:{scheme.Guid}", scheme.Name, groupingAeScheme) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/pension-scheme-16x16.png")) });

                    foreach (var scheme in entities.PensionSchemes)
                        source.Add(new ComboBoxDataWithGrouping($"{nameof(PensionScheme)}:{scheme.Guid}", scheme.Name, groupingAeScheme) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/pension-scheme-16x16.png")) });

                    foreach (var scheme in entities.SavingsSchemes)
                        source.Add(new ComboBoxDataWithGrouping($"SavingsSchemeContribution:{scheme.Guid}", $"{scheme.Name} - contribution", groupingSavingsScheme) { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/savings-scheme-16x16.png")) });
                }
            }

            // Always add a 'remove' option at the end
            source.Add(new ComboBoxDataWithGrouping(string.Empty, "Remove this mapping", "––––––––––––––––––––––––––––––––––––––––––––––––––––––") { Icon = new BitmapImage(new Uri(@"pack://application:,,,/Resources/Images/Icons/delete-16x16.png")) });
        }
    }
}
