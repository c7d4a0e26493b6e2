/*
 * Edits one handbook section's content in a rich text box and tracks unsaved edits in IsChanged,
 * which drives command availability and the save prompt. Each new DataContext restyles the title
 * from heading properties chosen by the section's level and loads the section's document.
 * TextChanged is detached while a document is swapped in by code, so that loading never counts as
 * an edit. When the enclosing navigator requests navigation, the control can cancel it through
 * AskToSaveChanges. Commands mark the section amended, revert it to the template, show the
 * original as XPS, unflag it, save or discard edits.
 */
namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Threading;
	using System.Windows.Xps;
	using System.Windows.Xps.Packaging;

	using BrightContracts.Data;
	using Belvovan.Windows;

	/// <summary>
	/// Interaction logic for HandbookSectionControl.xaml
	/// </summary>
	internal partial class HandbookSectionControl : Controls.UserControl
	{
		/// <summary>
		/// Casts DataContext, so any other type in DataContext throws on access, and a null
		/// DataContext yields null.
		/// </summary>
		public HandbookSection HandbookSection
		{
			get { return (HandbookSection)DataContext; }
		}

		/// <summary>
		/// Set by every TextChanged event and cleared by Save, Revert, RevertHandbookSection and a
		/// DataContext change.
		/// </summary>
		public bool IsChanged { get; private set; }

		public HandbookSectionControl()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribing makes the navigator subscription happen only on the first Loaded, even
			// if the control is loaded again.
			Loaded -= UserControl_Loaded;
			Belvovan.Windows.Navigation.Navigator navigator = this.FindNavigator();
			navigator.Requested += Navigator_NavigationRequested;

			// Strip text of all formatting when pasting
			DataObject.AddPastingHandler(ContentRichTextBox, (o, a) => { a.FormatToApply = DataFormats.Text; });
		}

		private void Navigator_NavigationRequested(object sender, System.ComponentModel.CancelEventArgs args)
		{
			// Hidden section controls never prompt, so only the visible section can veto
			// navigation.
			if (!IsVisible)
			{
				return;
			}

			// Both Yes and No let navigation go ahead; only a Cancel answer cancels it.
			args.Cancel = !AskToSaveChanges();
		}

		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			IsChanged = false;
			// Detached before the document swap below, and not reattached when DataContext becomes
			// null.
			ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;

			if (DataContext == null)
			{
				return;
			}

			// The level picks the property family, e.g. level 2 binds to
			// Handbook.Heading2FontSize, resolved against the section in DataContext.
			int level = HandbookSection.GetLevel();

			TitleTextBlock.SetBinding(TextBlock.FontFamilyProperty,
				new Binding(String.Format("Handbook.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });

			TitleTextBlock.SetBinding(TextBlock.FontSizeProperty,
				new Binding(String.Format("Handbook.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });

			// Line height follows the font size, so each title line is exactly one font size tall.
			TitleTextBlock.SetBinding(TextBlock.LineHeightProperty,
				new Binding(String.Format("Handbook.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });

			TitleTextBlock.SetBinding(TextBlock.FontStretchProperty,
				new Binding(String.Format("Handbook.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });

			TitleTextBlock.SetBinding(TextBlock.FontWeightProperty,
				new Binding(String.Format("Handbook.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });

			TitleTextBlock.SetBinding(TextBlock.FontStyleProperty,
				new Binding(String.Format("Handbook.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });

			TitleTextBlock.SetBinding(TextBlock.ForegroundProperty,
				new Binding(String.Format("Handbook.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

			// The text box gets the same styling as the block, apart from line height.
			TitleTextBox.SetBinding(TextBlock.FontFamilyProperty,
				new Binding(String.Format("Handbook.Heading{0}FontFamilyName", level)) { Mode = BindingMode.OneWay });

			TitleTextBox.SetBinding(TextBlock.FontSizeProperty,
				new Binding(String.Format("Handbook.Heading{0}FontSize", level)) { Mode = BindingMode.OneWay });

			TitleTextBox.SetBinding(TextBlock.FontStretchProperty,
				new Binding(String.Format("Handbook.Heading{0}FontStretch", level)) { Mode = BindingMode.OneWay });

			TitleTextBox.SetBinding(TextBlock.FontWeightProperty,
				new Binding(String.Format("Handbook.Heading{0}FontWeight", level)) { Mode = BindingMode.OneWay });

			TitleTextBox.SetBinding(TextBlock.FontStyleProperty,
				new Binding(String.Format("Handbook.Heading{0}FontStyle", level)) { Mode = BindingMode.OneWay });

			TitleTextBox.SetBinding(TextBlock.ForegroundProperty,
				new Binding(String.Format("Handbook.Heading{0}FontColor", level)) { Mode = BindingMode.OneWay });

			ContentRichTextBox.Document = HandbookSection.Document;
			ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
		}

		public void RefreshContent()
		{
			if (DataContext == null || ContentRichTextBox == null)
			{
				return;
			}

			// Only sections with an AdminId that are not amended are reloaded, so a user's own
			// amended content is never replaced here.
			if (HandbookSection.AdminId.HasValue && !HandbookSection.IsAmended)
			{
				ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
				ContentRichTextBox.Document = HandbookSection.Document;
				ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
			}
		}

		private void ContentRichTextBox_TextChanged(object sender, TextChangedEventArgs args)
		{
			IsChanged = true;
		}

		private void EditHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (HandbookSection.IsAmended)
			{
				return;
			}

			YesNoDialog dialog = new YesNoDialog();
			dialog.Message = "Are you sure you want to change this handbook section?";
			dialog.AdditionalInformation =
				"It will be your responsibility to ensure that any changes you make comply with employment law requirements. Please also note that changed sections will not automatically receive handbook content updates.";

			dialog.Owner = Window.GetWindow(this);

			if (!(bool)dialog.ShowDialog())
			{
				return;
			}

			// Saved at once, and from now on Save_Executed accepts edits for this section.
			HandbookSection.IsAmended = true;
			Entities.SaveChanges();
		}

		private void RevertHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!HandbookSection.IsAmended || !HandbookSection.AdminId.HasValue)
			{
				return;
			}

			YesNoDialog dialog = new YesNoDialog();
			dialog.Message = "Are you sure you want to revert this section back to that in the recommended handbook template?";
			dialog.AdditionalInformation = "You will lose any changes you may have made.";

			dialog.Owner = Window.GetWindow(this);

			if (!(bool)dialog.ShowDialog())
			{
				return;
			}

			// Read before the revert, so the automatic save below happens only when nothing else
			// was pending, leaving earlier unsaved edits uncommitted.
			bool hasChanges = Entities.HasChanges();

			HandbookSection.Revert(Entities);
			// TextChanged stays attached during this swap, so IsChanged is cleared at the end
			// instead.
			ContentRichTextBox.Document = HandbookSection.Document;

			if (!hasChanges)
			{
				Entities.SaveChanges();
			}

			IsChanged = false;
		}

		private void ViewOriginalHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!HandbookSection.AdminId.HasValue)
			{
				return;
			}

			FlowDocument originalHandbookSectionAsDocument = HandbookSection.Handbook.GetOriginalSectionAsDocument(
				HandbookSection.AdminId.Value);

			// GetTempFileName creates an empty file; deleting it lets XpsDocument create a fresh
			// package at that path.
			string documentPath = Path.GetTempFileName();
			File.Delete(documentPath);

			using (XpsDocument xps = new XpsDocument(documentPath, FileAccess.ReadWrite))
			{
				// Paginates the flow document and writes its pages into the package as fixed
				// content.
				XpsDocument.CreateXpsDocumentWriter(xps).Write(((IDocumentPaginatorSource)originalHandbookSectionAsDocument).DocumentPaginator);

				new Belvovan.Windows.Controls.FixedDocumentViewerWindow
				{
					// The viewer is modal, so the package remains open until the window closes.
					Title = originalHandbookSectionAsDocument.Tag.ToString(),
					Document = xps.GetFixedDocumentSequence(),
					IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
					IsExportDisabled = ((App)Application.Current).IsTrialVersion(Entities),
					IsPrintLandscape = Entities.Handbook.IsLandscape
				}.ShowDialog();

				// Closing releases the package before the temp file is deleted.
				xps.Close();
			}

			// Ensure preview window is disposed of, otherwise the file will not be deleted
			originalHandbookSectionAsDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(param => null), null);

			File.Delete(documentPath);
		}

		private void UnflagHandbookSection_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Same pattern as the revert: save automatically only when no other changes were
			// pending.
			bool hasChanges = Entities.HasChanges();

			HandbookSection.IsFlagged = false;

			if (!hasChanges)
			{
				Entities.SaveChanges();
			}
		}

		private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Edits to a section that isn't amended stay marked as changed but aren't stored by
			// this command.
			if (DataContext == null || !HandbookSection.IsAmended)
			{
				return;
			}

			Save();
		}

		private void Save()
		{
			if (!IsChanged)
			{
				return;
			}

			// Copies the editor's document back into the section before saving, then clears the
			// flag.
			HandbookSection.Document = ContentRichTextBox.Document;
			Entities.SaveChanges();
			IsChanged = false;
		}
		
		private void Revert_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Revert();
		}

		private void Revert()
		{
			// Clears the flag and reloads the stored document, discarding the editor's content.
			IsChanged = false;

			ContentRichTextBox.TextChanged -= ContentRichTextBox_TextChanged;
			ContentRichTextBox.Document = HandbookSection.Document;
			ContentRichTextBox.TextChanged += ContentRichTextBox_TextChanged;
		}

		private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// Marked handled so the routing stops here; bound commands are enabled only while
			// there are unsaved edits.
			args.Handled = true;
			args.CanExecute = IsChanged;
		}
	
		/// <summary>
		/// Returns true when the caller may go on (no edits, saved or discarded) and false
		/// otherwise; Yes calls Save directly, which doesn't check IsAmended.
		/// </summary>
		internal bool AskToSaveChanges()
		{
			if (!IsChanged)
			{
				return true;
			}

			var dialog = new YesNoCancelDialog();
			dialog.Title = "Bright Contracts";
			dialog.Message = String.Format("Do you want to save changes to the content of '{0}'?", HandbookSection.Title);
			dialog.Owner = Window.GetWindow(this);
			dialog.ShowDialog();

			if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
			{
				Save();
				return true;
			}

			if (dialog.YesNoCancelResult == YesNoCancelResult.No)
			{
				Revert();
				return true;
			}

			// Any result other than Yes or No, such as Cancel, keeps the edits and stops the
			// caller.
			return false;
		}
	}
}
