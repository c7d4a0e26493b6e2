/*
 * Edit view for one privacy policy section, which it takes as its DataContext. Each time the
 * DataContext changes, it rebinds the title's font settings to the heading style for the section's
 * level and loads the section's document into the rich text box. TextChanged then sets IsChanged,
 * which CommandBinding_CanExecute reports, which Save and Revert check and which the save prompt
 * asks about. Every programmatic document swap meant as a reload detaches TextChanged first, so
 * that only user edits count. Commands mark a template section as amended, revert it to the
 * template, view the original, and clear its flag; a navigator request is cancelled if the user
 * cancels the save prompt.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Documents;
using System.Printing;
using Belvovan.Windows;
using Belvovan.UK.BrightContracts.Data;

namespace Belvovan.UK.BrightContracts.UI.PrivacyPolicies
{
    partial class PrivacyPolicySectionControl
    {
        /// <summary>
        /// Casting a null DataContext gives null, so handlers that don't test DataContext first
        /// assume a section is bound.
        /// </summary>
        public PrivacyPolicySection PrivacyPolicySection { get { return (PrivacyPolicySection)DataContext; } }

        /// <summary>
        /// Set by user edits; cleared on a DataContext change, on save and on revert.
        /// </summary>
        public bool IsChanged { get; private set; }

        public PrivacyPolicySectionControl()
        {
            // InitializeComponent runs under the shared LoadComponentLock, so it never overlaps
            // other code holding that same lock.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing first keeps the navigator hook and the paste handler from being added
            // twice if Loaded fires again.
            Loaded -= UserControl_Loaded;

            // Hooking the navigator lets AskToSaveChanges veto navigating away from unsaved edits.
            this.FindNavigator().Requested += Navigator_Requested;

            // Forcing DataFormats.Text makes pastes arrive as plain text, dropping clipboard
            // formatting.
            DataObject.AddPastingHandler(ContentRichTextBox, (o, a) => { a.FormatToApply = DataFormats.Text; });
        }
        
        void Navigator_Requested(object sender, CancelEventArgs args)
        {
            // Cancel is set only when AskToSaveChanges returns false, that is when the prompt ends
            // with neither Yes nor No.
            args.Cancel = !AskToSaveChanges();
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // A newly bound section starts unedited, and TextChanged is detached so that loading
            // its document isn't counted as an edit.
            IsChanged = false;

            ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;

            // With nothing bound, the handler stays detached, so edits are not tracked.
            if (DataContext == null)
            {
                return;
            }

            // Binding paths are relative to the section; level 2, for example, gives
            // "PrivacyPolicy.Heading2FontSize". The one-way bindings only read the heading style
            // into the title controls.
            int level = PrivacyPolicySection.GetLevel();

            TitleTextBlock.SetBinding(TextBlock.FontFamilyProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.LineHeightProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay }); // No Heading#LineHeight in the database so use font size
            TitleTextBlock.SetBinding(TextBlock.FontStretchProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontWeightProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontStyleProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

            // The edit box gets the same heading style as the text block, apart from line height.
            TitleTextBox.SetBinding(TextBox.FontFamilyProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(TextBox.FontSizeProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(TextBox.FontStretchProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(TextBox.FontWeightProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(TextBox.FontStyleProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(TextBox.ForegroundProperty, new Binding(String.Format("PrivacyPolicy.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

            ContentRichTextBox.Document = PrivacyPolicySection.Document;

            ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
        }

        /// <summary>
        /// Does nothing while nothing is bound or before the rich text box exists.
        /// </summary>
        public void RefreshContent()
        {
            if (DataContext == null || ContentRichTextBox == null)
            {
                return;
            }

            // Refresh content if section is recommended (unless amended) since we could now have an update

            if (PrivacyPolicySection.AdminId.HasValue && !PrivacyPolicySection.IsAmended)
            {
                // Detaching around the reload keeps it from setting IsChanged.
                ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
                ContentRichTextBox.Document = PrivacyPolicySection.Document;
                ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
            }
        }

        void ContentRichTextBox_TextChanged(object sender, TextChangedEventArgs args)
        {
            IsChanged = true;
        }

        void EditPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A section that is already amended needs no confirmation, so nothing happens.
            if (PrivacyPolicySection.IsAmended)
            {
                return;
            }

            var window = new YesNoDialog() { Message = "Are you sure you want to change this privacy policy section?", AdditionalInformation = "It will be your responsibility to ensure that any changes you make comply with employment law requirements. Please also note that changed sections will not automatically receive privacy policy content updates.", Owner = Window.GetWindow(this) };
            if (window.ShowDialog() != true)
            {
                return;
            }

            // Saving at once persists the amended state even before any content is edited.
            PrivacyPolicySection.IsAmended = true;
            Entities.SaveChanges();
        }

        void RevertPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Only amended sections that came from the template, which means they have an AdminId,
            // can be reverted.
            if (!PrivacyPolicySection.IsAmended || !PrivacyPolicySection.AdminId.HasValue)
            {
                return;
            }

            var window = new YesNoDialog() { Message = "Are you sure you want to revert this section back to that in the recommended privacy policy template?", AdditionalInformation = "You will lose any changes you may have made.", Owner = Window.GetWindow(this) };
            if (window.ShowDialog() != true)
            {
                return;
            }

            // Check existing changes so that we can save with the reversion if we need to - worry not about the actual content being reverted since we would need to save that anyway

            bool hadChanges = Entities.HasChanges();

            PrivacyPolicySection.Revert(Entities);
            // This assignment happens while TextChanged is still attached; IsChanged is cleared
            // below, after the swap.
            ContentRichTextBox.Document = PrivacyPolicySection.Document;

            // When other changes were pending, the revert stays unsaved alongside them until their
            // SaveChanges runs.
            if (!hadChanges)
            {
                Entities.SaveChanges();
            }

            IsChanged = false;
        }

        void ViewOriginalPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A section without an AdminId has no template original to show.
            if (!PrivacyPolicySection.AdminId.HasValue)
            {
                return;
            }

            FlowDocument document = PrivacyPolicySection.PrivacyPolicy.GetOriginalSectionAsDocument(PrivacyPolicySection.AdminId.Value);

            string filePath = System.IO.Path.GetTempFileName();
            // GetTempFileName creates an empty file at a unique path; it is deleted so that
            // XpsDocument can create a fresh package there.
            File.Delete(filePath);
            using (XpsDocument xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((IDocumentPaginatorSource)document).DocumentPaginator);

                var window = new Windows.Controls.FixedDocumentViewerWindow() { Title = document.Tag.ToString(), Document = xpsDocument.GetFixedDocumentSequence(), IsPrintDisabled = ((App)App.Current).IsTrialVersion(Entities), IsExportDisabled = ((App)App.Current).IsTrialVersion(Entities), IsPrintLandscape = Entities.PrivacyPolicy.IsLandscape };
                // ShowDialog blocks, so the package stays open while the viewer reads from it.
                window.ShowDialog();

                xpsDocument.Close();
            }

            // This is to ensure the window has shut before deleting the file

            document.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, (System.Windows.Threading.DispatcherOperationCallback)delegate(object unused) { return null; }, null);

            File.Delete(filePath);
        }

        void UnflagPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Check existing changes so that we can save with the unflagging if we need to

            bool hadChanges = Entities.HasChanges();

            PrivacyPolicySection.IsFlagged = false;

            // The flag change is saved at once only if nothing else was pending, following the
            // same rule as the revert handler.
            if (!hadChanges)
            {
                Entities.SaveChanges();
            }
        }

        void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // This command saves only amended sections; when nothing is bound it does nothing.
            if (DataContext == null || !PrivacyPolicySection.IsAmended)
            {
                return;
            }
            Save();
        }

        void Save()
        {
            // There is nothing to write unless the user edited the text.
            if (!IsChanged)
            {
                return;
            }

            // The edited document is copied back onto the section before SaveChanges persists it.
            PrivacyPolicySection.Document = ContentRichTextBox.Document;

            Entities.SaveChanges();

            IsChanged = false;
        }

        void Revert_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Revert();
        }

        void Revert()
        {
            // Reloads the section's stored document, discarding what is in the box; the handler is
            // detached so that the reload doesn't set IsChanged again.
            IsChanged = false;

            ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
            ContentRichTextBox.Document = PrivacyPolicySection.Document;
            ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
        }

        void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Handled stops the query from routing further; the commands are enabled exactly while
            // there are unsaved edits.
            args.Handled = true;
            args.CanExecute = IsChanged;
        }

        /// <summary>
        /// Returns true when the caller may go on: when there are no edits, or after Yes (saved) or
        /// No (reverted).
        /// </summary>
        internal bool AskToSaveChanges()
        {
            if (!IsChanged)
            {
                return true;
            }

            var yesNoCancelDialog = new Belvovan.Windows.YesNoCancelDialog() { Title = "Bright Contracts", Message = String.Format("Do you want to save changes to the content of '{0}'?", PrivacyPolicySection.Title), Owner = Window.GetWindow(this) };
            yesNoCancelDialog.ShowDialog();
            // Yes calls Save directly, without the IsAmended test that Save_Executed makes.
            if (yesNoCancelDialog.YesNoCancelResult == Windows.YesNoCancelResult.Yes)
            {
                Save();

                return true;
            }

            if (yesNoCancelDialog.YesNoCancelResult == Windows.YesNoCancelResult.No)
            {
                Revert();

                return true;
            }

            // Any other result, such as Cancel, keeps the edits and blocks the caller.
            return false;
        }
    }
}
