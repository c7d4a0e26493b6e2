/*
 * Shows one handbook section, taken from DataContext, for editing. Each time DataContext changes,
 * it rebinds the title's font settings to the heading style for the section's level and loads the
 * section's document into a rich text box. A TextChanged handler sets IsChanged, and every step
 * that swaps the document in code unhooks that handler first, so loading content is never counted
 * as an edit. Save copies the box's document back to the section and saves Entities, and Revert
 * reloads the document from the section. AskToSaveChanges offers either choice and runs when the
 * navigator asks to move away. Commands mark a section amended, revert it to the template, unflag
 * it, or preview the template version as XPS.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.Handbooks {
    /// <summary>
    ///     Interaction logic for HandbookSectionControl.xaml.
    /// </summary>
    internal partial class HandbookSectionControl {
        #region Properties

        /// <summary>
        /// Plain cast of DataContext, so callers check DataContext for null before using this
        /// property.
        /// </summary>
        public HandbookSection HandbookSection => (HandbookSection)this.DataContext;

        /// <summary>
        /// Becomes true on any edit in the box and is cleared by a load, save or revert.
        /// CommandBinding_CanExecute enables commands from it, and AskToSaveChanges skips its
        /// prompt when it is false.
        /// </summary>
        public bool IsChanged { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="HandbookSectionControl" /> class.
        /// </summary>
        public HandbookSectionControl() {
            // XAML loading runs under the shared Locks.LoadComponentLock, so it is serialised with
            // other code that takes the same lock.
            lock ( Locks.LoadComponentLock ) {
                this.InitializeComponent();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///     Refreshes the content of the <see cref="ContentRichTextBox" />.
        /// </summary>
        /// <remarks>
        ///     If the <see cref="Data.HandbookSection" /> is the default, does not contain unsaved changes and has been flagged to
        ///     be reset with updated content, the
        ///     current content of the <see cref="RichTextBox" /> will be reset with the actual content of the
        ///     <see cref="Data.HandbookSection" />.
        /// </remarks>
        public void RefreshContent() {
            // event hooked up after DataContext is first set
            if ( this.DataContext == null || this.ContentRichTextBox == null ||
                // should not update an amended sections
                 !( this.HandbookSection.AdminId.HasValue && !this.HandbookSection.IsAmended ) ) {
                // Only a section that still has an AdminId and has not been amended gets new
                // content. Any other section keeps what the box shows.
                return;
            }

            // Assigning Document raises TextChanged, so the handler is detached around the swap to
            // keep IsChanged unchanged.
            this.ContentRichTextBox.TextChanged -= this.ContentRichTextBox_TextChanged;
            this.ContentRichTextBox.Document = this.HandbookSection.Document;
            this.ContentRichTextBox.TextChanged += this.ContentRichTextBox_TextChanged;
        }
        #endregion Methods

        #region Event Handling

        private void UserControl_Loaded( object sender, RoutedEventArgs args ) {
            // The handler removes itself, so a later Loaded event cannot subscribe to the
            // navigator or add the paste handler a second time.
            this.Loaded -= this.UserControl_Loaded;

            this.FindNavigator().Requested += this.Navigator_Requested;

            // Every paste is forced to plain text, so formatting from the clipboard never enters
            // the section document.
            DataObject.AddPastingHandler( this.ContentRichTextBox,
                ( o, pastingArgs ) => pastingArgs.FormatToApply = DataFormats.Text );
        }

        private void Navigator_Requested( object sender, CancelEventArgs args ) {
            // AskToSaveChanges returns false only when the user picks neither Yes nor No, and only
            // then is the navigation cancelled.
            args.Cancel = !this.AskToSaveChanges();
        }

        private void UserControl_DataContextChanged( object sender, DependencyPropertyChangedEventArgs args ) {
            // State is reset and the handler unhooked before the null check, so a cleared
            // DataContext leaves no pending change and no live handler.
            this.IsChanged = false;

            this.ContentRichTextBox.TextChanged -= this.ContentRichTextBox_TextChanged;
            if ( this.DataContext == null ) {
                return;
            }

            // The level picks the heading style. For example, level 2 binds to
            // Handbook.Heading2FontSize, Handbook.Heading2FontWeight and so on, all OneWay from
            // the section.
            var level = this.HandbookSection.GetLevel();
            this.TitleTextBlock.SetBinding( TextBox.FontFamilyProperty,
                new Binding( $"Handbook.Heading{level}FontFamilyName" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBlock.SetBinding( TextBox.FontSizeProperty,
                new Binding( $"Handbook.Heading{level}FontSize" ) { Mode = BindingMode.OneWay } );
            // LineHeight is bound to the heading font size, so each title line is exactly as tall
            // as the font.
            this.TitleTextBlock.SetBinding( TextBlock.LineHeightProperty,
                new Binding( $"Handbook.Heading{level}FontSize" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBlock.SetBinding( TextBox.FontStretchProperty,
                new Binding( $"Handbook.Heading{level}FontStretch" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBlock.SetBinding( TextBox.FontWeightProperty,
                new Binding( $"Handbook.Heading{level}FontWeight" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBlock.SetBinding( TextBox.FontStyleProperty,
                new Binding( $"Handbook.Heading{level}FontStyle" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBlock.SetBinding( TextBox.ForegroundProperty,
                new Binding( $"Handbook.Heading{level}FontColor" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.FontFamilyProperty,
                new Binding( $"Handbook.Heading{level}FontFamilyName" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.FontSizeProperty,
                new Binding( $"Handbook.Heading{level}FontSize" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.FontStretchProperty,
                new Binding( $"Handbook.Heading{level}FontStretch" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.FontWeightProperty,
                new Binding( $"Handbook.Heading{level}FontWeight" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.FontStyleProperty,
                new Binding( $"Handbook.Heading{level}FontStyle" ) { Mode = BindingMode.OneWay } );
            this.TitleTextBox.SetBinding( TextBox.ForegroundProperty,
                new Binding( $"Handbook.Heading{level}FontColor" ) { Mode = BindingMode.OneWay } );
            // The document is loaded before the handler is reattached, so this load does not set
            // IsChanged.
            this.ContentRichTextBox.Document = this.HandbookSection.Document;

            this.ContentRichTextBox.TextChanged += this.ContentRichTextBox_TextChanged;
        }

        private void ContentRichTextBox_TextChanged( object sender, TextChangedEventArgs args ) {
            this.IsChanged = true;
        }

        private void EditHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args) {
            // A section that is already amended needs no confirmation.
            if ( this.HandbookSection.IsAmended ) {
                return;
            }

            var ynWindow = new YesNoDialog {
                Message = "Are you sure you want to change this handbook section?",
                AdditionalInformation =
                    "It will be your responsibility to ensure that any changes you make comply with employment law requirements. Please also note that changed sections will not automatically receive handbook content updates.",
                Owner = Window.GetWindow( this )
            };
            if ( ynWindow.ShowDialog() != true ) {
                return;
            }

            // The amended flag is saved at once. It lets Save_Executed proceed and stops
            // RefreshContent from overwriting the section.
            this.HandbookSection.IsAmended = true;
            Entities.SaveChanges();
        }

        private void RevertHandbookSection_Executed( object sender, ExecutedRoutedEventArgs args ) {
            // Only an amended section that still has a template AdminId can be reverted.
            if ( !this.HandbookSection.IsAmended || !this.HandbookSection.AdminId.HasValue ) {
                return;
            }

            var ynWindow = new YesNoDialog {
                Message =
                    "Are you sure you want to revert this section back to that in the recommended handbook template?",
                AdditionalInformation = "You will lose any changes you may have made.",
                Owner = Window.GetWindow( this )
            };

            if ( ynWindow.ShowDialog() != true ) {
                return;
            }

            // Pending changes are noted before Revert, so the save at the end only runs when
            // Entities had nothing else unsaved.
            var unsaved = Entities.HasChanges();
            this.HandbookSection.Revert( Entities );
            // The handler stays attached here, so this swap can set IsChanged. The assignment
            // below clears it.
            this.ContentRichTextBox.Document = this.HandbookSection.Document;
            if (!unsaved)
                Entities.SaveChanges();

            this.IsChanged = false;
        }

        private void ViewOriginalHandbookSection_Executed( object sender, ExecutedRoutedEventArgs args )
        {
            if (!this.HandbookSection.AdminId.HasValue)
                return;

            var document = this.HandbookSection.Handbook.GetOriginalSectionAsDocument(this.HandbookSection.AdminId.Value);

            // GetTempFileName creates an empty file. Deleting it lets XpsDocument create a fresh
            // package at that path.
            var tempFileName = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(tempFileName);
            using (var xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(tempFileName, System.IO.FileAccess.ReadWrite))
            {
                // The flow document is paginated into the XPS package, and its fixed document
                // sequence is read back for the viewer.
                System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((System.Windows.Documents.IDocumentPaginatorSource)document).DocumentPaginator);

                var window = new Belvovan.Windows.Controls.FixedDocumentViewerWindow
                {
                    Title = document.Tag.ToString(),
                    Document = xpsDocument.GetFixedDocumentSequence(),
                    IsPrintDisabled = ((App)System.Windows.Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = ((App)System.Windows.Application.Current).IsTrialVersion(Entities),
                    IsPrintLandscape = Entities.Handbook.IsLandscape
                };
                window.ShowDialog();
                xpsDocument.Close();
            }
            // Invoking an empty callback at SystemIdle priority blocks until the dispatcher has
            // run its higher-priority queued work. This lets pending work on the closed package
            // finish before the temp file is deleted.
            document.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, (System.Windows.Threading.DispatcherOperationCallback)delegate(object unused) { return null; }, null);
            System.IO.File.Delete(tempFileName);
        }

        private void UnflagHandbookSection_Executed( object sender, ExecutedRoutedEventArgs args ) {
            var unsaved = Entities.HasChanges();
            // Same pattern as revert: the flag change is saved only when there were no other
            // unsaved changes.
            this.HandbookSection.IsFlagged = false;
            if (!unsaved)
                Entities.SaveChanges();
        }

        private void Save_Executed( object sender, ExecutedRoutedEventArgs args ) {
            // must first make sure this handbook section has focus, otherwise a new handbook section may have been
            //  highlighted in navigation window
            if ( this.DataContext == null || !this.HandbookSection.IsAmended ) {
                return;
            }

            // Save returns without writing when IsChanged is false.
            this.Save();
        }

        private void Save() {
            if ( !this.IsChanged ) {
                return;
            }

            // The box's document is written back to the section before saving.
            this.HandbookSection.Document = this.ContentRichTextBox.Document;
            Entities.SaveChanges();
            this.IsChanged = false;
        }

        private void Revert_Executed( object sender, ExecutedRoutedEventArgs args ) {
            this.Revert();
        }

        private void Revert() {
            // Unsaved edits are discarded by reloading the section's stored document, with the
            // handler detached so the reload is not an edit.
            this.IsChanged                        = false;
            this.ContentRichTextBox.TextChanged   -= this.ContentRichTextBox_TextChanged;
            this.ContentRichTextBox.Document      =  this.HandbookSection.Document;
            this.ContentRichTextBox.TextChanged   += this.ContentRichTextBox_TextChanged;
        }

        private void CommandBinding_CanExecute( object sender, CanExecuteRoutedEventArgs args ) {
            // Marked handled so routing stops here. Every command using this check is enabled only
            // while there are unsaved edits.
            args.Handled = true;
            args.CanExecute = this.IsChanged;
        }
        #endregion Event Handling

        #region Methods

        internal bool AskToSaveChanges() {
            if (!this.IsChanged)
                return true;

            var save = new YesNoCancelDialog
            {
                Title = "Bright Contracts",
                Message = $"Do you want to save changes to the content of '{this.HandbookSection.Title}'?",
                Owner = Window.GetWindow( this )
            };
            // Yes saves and No reverts, and both return true. Any other result returns false and
            // keeps the edits.
            save.ShowDialog();
            if ( save.YesNoCancelResult == YesNoCancelResult.Yes ) {
                this.Save();
                return true;
            }
            if ( save.YesNoCancelResult == YesNoCancelResult.No ) {
                this.Revert();
                return true;
            }
            return false;
        }
        #endregion Methods
    }
}
