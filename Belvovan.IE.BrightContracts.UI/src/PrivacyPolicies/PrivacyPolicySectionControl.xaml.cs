/*
 * Shows one privacy policy section for editing. The title is styled by heading level, and the rich
 * text body is written back only when the section is marked as amended. IsChanged tracks unsaved
 * body edits. The text-changed handler sets it, and that handler is detached whenever the code
 * itself swaps the document, so reloads never count as edits. Routed commands mark a section as
 * amended, revert it to its template, show the template original as XPS, unflag it, and save or
 * discard edits. Before navigation, a visible control that holds edits asks whether to save,
 * discard or stay.
 */
using System.ComponentModel;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Threading;
using Belvovan.IE.BrightContracts.Controls;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Properties;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    /// <summary>
    /// Interaction logic for PrivacyPolicySectionControl.xaml
    /// </summary>
    internal partial class PrivacyPolicySectionControl : Controls.UserControl
    {
        #region Instance Properties

        /// <summary>
        /// Cast of DataContext; it is null while no section is bound, so handlers that use it
        /// without a null check assume a section is present.
        /// </summary>
        public PrivacyPolicySection PrivacyPolicySection
        {
            get { return (PrivacyPolicySection)DataContext; }
        }

        /// <summary>
        /// Set by ContentRichTextBox_TextChanged. Cleared when the data context changes and after
        /// Save, Revert and reverting to the template. It drives CommandBinding_CanExecute and
        /// AskToSaveChanges.
        /// </summary>
        public bool IsChanged { get; private set; }

        #endregion


        #region Constructors

        public PrivacyPolicySectionControl()
        {
            InitializeComponent();
        }

        #endregion


        #region Event Handling

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaches itself so the navigator subscription and paste handler are added only once,
            // even if the control is loaded again.
            Loaded -= UserControl_Loaded;

            var navigator = this.FindNavigator();
            navigator.Requested += Navigator_NavigationRequested;

            // Forces pasted content to plain text, so formatting from other sources does not enter
            // the section document.
            DataObject.AddPastingHandler(ContentRichTextBox, (o, a) => { a.FormatToApply = DataFormats.Text; });
        }

        private void Navigator_NavigationRequested(object sender, CancelEventArgs args)
        {
            // Only the visible section control takes part, so hidden instances never prompt or
            // cancel navigation.
            if (!IsVisible)
                return;

            // Cancels navigation when the user picks Cancel in AskToSaveChanges; Yes and No both
            // let it proceed.
            args.Cancel = !AskToSaveChanges();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            IsChanged = false;

            // Detached before the document is swapped so loading a new section does not count as
            // an edit. It stays detached when DataContext becomes null.
            ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;

            if (DataContext == null)
                return;

            // The level picks which heading style the title uses; for example, level 2 binds
            // FontSize to PrivacyPolicy.Heading2FontSize.
            var level = PrivacyPolicySection.GetLevel();

            TitleTextBlock.SetBinding(TextBlock.FontFamilyProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });
            // Line height is bound to the heading font size, so each title line is exactly one
            // font size tall.
            TitleTextBlock.SetBinding(TextBlock.LineHeightProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontStretchProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontWeightProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.FontStyleProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });
            TitleTextBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

            // The edit box gets the same heading style as the read-only title, except for line
            // height.
            TitleTextBox.SetBinding(FontFamilyProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(FontSizeProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(FontStretchProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(FontWeightProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(FontStyleProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });
            TitleTextBox.SetBinding(ForegroundProperty, new Binding(string.Format("PrivacyPolicy.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

            ContentRichTextBox.Document = PrivacyPolicySection.Document;

            // Reattached only after the new document is in place, so later typing sets IsChanged.
            ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
        }

        /// <summary>
        /// Called from outside this control to pick up updated template content. Sections with no
        /// AdminId, or that have been amended, keep what they show.
        /// </summary>
        public void RefreshContent()
        {
            if (DataContext == null || ContentRichTextBox == null)
                return;

            // Only refresh standard content that has not been changed
            if (PrivacyPolicySection.AdminId != null && !PrivacyPolicySection.IsAmended)
            {
                ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
                ContentRichTextBox.Document = PrivacyPolicySection.Document;
                ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
            }
        }

        private void ContentRichTextBox_TextChanged(object sender, TextChangedEventArgs args)
        {
            IsChanged = true;
        }

        public void CommitContent()
        {
            // Writes back only amended sections with edits; unlike Save, this leaves IsChanged as
            // it is.
            if (DataContext == null || !PrivacyPolicySection.IsAmended)
                return;

            if (IsChanged)
            {
                PrivacyPolicySection.Document = ContentRichTextBox.Document;
                Entities.SaveChanges();
            }
        }

        private void EditPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Already amended sections need no confirmation, so the command does nothing for them.
            if (PrivacyPolicySection.IsAmended)
                return;

            var yesNoDialog = new YesNoDialog
                {
                    Message = "Are you sure you want to change this Privacy Policy section?",
                    AdditionalInformation = "It will be your responsibility to ensure that any changes you make comply with employment law requirements. Please also note that changed sections will not automatically receive PrivacyPolicy content updates.",
                    Owner = Window.GetWindow(this)
                };

            if (yesNoDialog.ShowDialog() != true)
                return;

            // Marking the section as amended is saved at once, outside the body-edit flow; from
            // then on the section no longer gets template content refreshes.
            PrivacyPolicySection.IsAmended = true;
            Entities.SaveChanges();
        }

        private void RevertPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Only changed sections taken from the Privacy Policy template can be reverted
            if (!PrivacyPolicySection.IsAmended || PrivacyPolicySection.AdminId == null)
                return;

            var revertToTemplateSectionDialog = new YesNoDialog
            {
                Message = "Are you sure you want to revert this section back to that in the recommended PrivacyPolicy template?",
                AdditionalInformation = "You will lose any changes you may have made.",
                Owner = Window.GetWindow(this)
            };


            if (revertToTemplateSectionDialog.ShowDialog() != true)
                return;

            // Captured before reverting so that, if other edits were already pending, the revert
            // joins them instead of saving them unasked.
            var hasChanges = Entities.HasChanges();

            // Revert the data
            PrivacyPolicySection.Revert(Entities);

            // Update the richtextbox content
            ContentRichTextBox.Document = PrivacyPolicySection.Document;

            // Save only if there were no other pending changes
            if (!hasChanges)
                Entities.SaveChanges();

            // Cleared after the document swap, because the editor now matches the reverted section
            // data.
            IsChanged = false;
        }

        private void ViewOriginalPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (PrivacyPolicySection.AdminId == null)
                return;

            // Fetches the template version of this section by its AdminId; the document's Tag
            // supplies the viewer title below.
            var flowDocument = PrivacyPolicySection.PrivacyPolicy.GetOriginalSectionAsDocument(PrivacyPolicySection.AdminId.Value);

            var filename = Path.GetTempFileName();
            // GetTempFileName creates an empty file, so it is deleted to let XpsDocument create a
            // new package at that path.
            System.IO.File.Delete(filename);
            
            using (var xpsDocument = new XpsDocument(filename, FileAccess.ReadWrite))
            {
                // Write the document to an XPS file
                var documentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                documentWriter.Write(((IDocumentPaginatorSource)flowDocument).DocumentPaginator);

                // Display the XPS file
                new FixedDocumentViewerWindow
                    {
                        Title = flowDocument.Tag.ToString(),
                        Document = xpsDocument.GetFixedDocumentSequence(),
                        IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                        IsExportDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                        IsPrintLandscape = Entities.PrivacyPolicy.IsLandscape
                    }.ShowDialog();

                // Close the preview document
                xpsDocument.Close();
            }

            // Let pending dispatcher work finish before deleting the file
            flowDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);

            // Delete the temporary files used for the preview

            System.IO.File.Delete(filename);
        }

        private void UnflagPrivacyPolicySection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Same pattern as reverting to the template: the unflag is saved on its own only when
            // no other edits are pending.
            var hasChanges = Entities.HasChanges();

            // Unflag the section outside of the changes
            PrivacyPolicySection.IsFlagged = false;

            if (!hasChanges)
                Entities.SaveChanges();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Edits to a section that is not amended are never saved, even if IsChanged is true.
            if (DataContext == null || !PrivacyPolicySection.IsAmended)
                return;

            Save();
        }

        private void Save()
        {
            if (!IsChanged)
                return;

            // Copies the editor's document back into the section before SaveChanges persists it.
            PrivacyPolicySection.Document = ContentRichTextBox.Document;

            Entities.SaveChanges();

            IsChanged = false;
        }

        private void Revert_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Revert();
        }

        /// <summary>
        /// Discards editor edits by reloading the section's stored document; the handler is
        /// detached so the reload does not set IsChanged again.
        /// </summary>
        private void Revert()
        {
            IsChanged = false;

            ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
            ContentRichTextBox.Document = PrivacyPolicySection.Document;
            ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Marked handled so the routed query stops here; the commands bound to this handler
            // are enabled only while there are unsaved edits.
            args.Handled = true;
            args.CanExecute = IsChanged;
        }

        #endregion


        #region Instance Methods

        /// <summary>
        /// Returns true when the caller may go on: right away if nothing changed, after saving on
        /// Yes, or after discarding on No. Any other result, such as Cancel, returns false.
        /// </summary>
        internal bool AskToSaveChanges()
        {
            if (!IsChanged)
                return true;

            var dialog = new YesNoCancelDialog
            {
                Title = "Bright Contracts",
                Message = string.Format("Do you want to save changes to the content of '{0}'?", PrivacyPolicySection.Title),
                Owner = Window.GetWindow(this)
            };
            dialog.ShowDialog();

            if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
            {
                // Calls Save directly, so the amended check in Save_Executed does not apply on
                // this path.
                Save();
                return true;
            }

            if (dialog.YesNoCancelResult == YesNoCancelResult.No)
            {
                Revert();
                return true;
            }

            return false;
        }

        #endregion
    }
}
