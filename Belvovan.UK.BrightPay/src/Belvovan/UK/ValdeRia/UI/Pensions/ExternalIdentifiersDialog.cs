using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.ValdeRia.Data;
using WPFControls = Belvovan.UK.ValdeRia.Controls;

namespace Belvovan.UK.ValdeRia.UI.Pensions
{
    /// <summary>
    /// Interaction logic for ExternalIdentifiersDialog.xaml
    /// </summary>
    public partial class ExternalIdentifiersDialog : WPFControls.Window
    {
        public CollectionViewSource ViewSource { get; set; }
        private AeAccount Account => this.DataContext as AeAccount;
        private bool _isSave;
        private Dictionary<AeEnrolment, String> _revertCache = new Dictionary<AeEnrolment, string>();

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="account"></param>
        public ExternalIdentifiersDialog(AeAccount account)
        {
            this.DataContext = account;
            this.ViewSource = new CollectionViewSource()
            {
                Source = new ObservableCollection<AeEnrolment>()
            };
            App.ApplyEmployeeOrderingMethod(this.ViewSource, "Employee.", true);
            this.Title = String.Format("View/Enter {0} Values",
                account.ExternalIdentifierAlias);
            this.InitializeComponent();
        }

        /// <summary>
        /// load things
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detached so the enrolments are listed and cached only once; a second Loaded would
            // add each enrolment to the collection again.
            this.Loaded -= Window_Loaded;
            foreach (var enrolment in this.Account.GetEnrolments())
            {
                //
                // cache the original value so that we can revert if they dont want to save
                //
                this._revertCache[enrolment] = enrolment.ExternalIdentifier;
                (this.ViewSource.Source as ObservableCollection<AeEnrolment>).Add(enrolment);
            }

        }

        /// <summary>
        /// Handle OK click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // Must be set before Close, because Window_Closed reads it to decide whether to
            // revert.
            this._isSave = true;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Handle cancel click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Set things on close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Window_Closed(object sender, EventArgs args)
        {
            // Any close without OK, including Escape through IsCancel or the title-bar button,
            // reverts every listed enrolment to the value cached at load.
            if (!this._isSave)
            {
                foreach (AeEnrolment enrolment in (this.ViewSource.Source as ObservableCollection<AeEnrolment>))
                {
                    enrolment.ExternalIdentifier = this._revertCache[enrolment];
                }
            }

            // Only after the revert loop, which reads the cache.
            this._revertCache.Clear();
            this._revertCache = null;
            // Runs on every close. Because the revert happens first, a cancelled dialog writes
            // back the original identifiers rather than the edits.
            this.Entities.SaveChanges();
        }

    }
}
