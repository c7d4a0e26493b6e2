/*
 * Dialog for editing the API options of a nominal ledger mapping, which it takes as its
 * DataContext. The constructor looks up a "Companies" list in the mapping's ApiDataItemsStore and,
 * when one is found, exposes it through CompaniesDataItemViewSource and sets HasCompanies. When
 * the company combo box writes a new CompanyIdentifier back to the mapping, the matching item's
 * Description is copied into CompanyName. Save and Close set DialogResult to true or false and
 * close, so the caller reads the edited mapping afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    /// <summary>
    /// Interaction logic for JournalApiOptionsDialog.xaml
    /// </summary>
    public partial class JournalApiOptionsDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        #region Methods: Constructors

        public JournalApiOptionsDialog(NominalLedgerMapping mapping)
        {
            // DataContext is set first because Mapping reads it back, and both the store lookup
            // and the bindings created by InitializeComponent depend on it.
            DataContext = mapping;

            Mapping.ApiDataItemsStore.TryGetValue("Companies", out _companies);

            if (_companies != null)
            {
                CompaniesDataItemViewSource = new CollectionViewSource { Source = _companies };
                HasCompanies = true;
            }
            else
            {
                HasCompanies = false;
            }

            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null if DataContext is later replaced with something that is not a NominalLedgerMapping.
        /// </summary>
        protected NominalLedgerMapping Mapping
        {
            get
            {
                return DataContext as NominalLedgerMapping;
            }
        }

        public static readonly DependencyProperty HasCompaniesProperty = DependencyProperty.Register(nameof(HasCompanies), typeof(Boolean), typeof(CreateJournalDialog));

        public CollectionViewSource CompaniesDataItemViewSource { get; set; }

        private readonly List<JournalApiDataItem> _companies;

        public Boolean HasCompanies
        {
            get
            {
                return (Boolean)GetValue(HasCompaniesProperty);
            }
            set
            {
                SetValue(HasCompaniesProperty, value);
            }
        }

        #endregion

        #region Event Handlers

        private void Close_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void Save_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Runs after the binding has pushed the selected value into Mapping.CompanyIdentifier.
        /// </summary>
        private void CompanyComboBox_SourceUpdated(Object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops it bubbling further up the tree.
            args.Handled = true;

            var company = _companies.FirstOrDefault(e => e.Key == Mapping.CompanyIdentifier);
            // If no item's Key matches the identifier, CompanyName keeps its previous value.
            if(company != null)
            {
                Mapping.CompanyName = company.Description;
            }
        }

        #endregion
    }
}
