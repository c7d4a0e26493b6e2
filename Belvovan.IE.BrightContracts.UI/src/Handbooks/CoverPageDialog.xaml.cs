// The handbook's cover page dialog: the privacy policy's (PrivacyPolicies/CoverPageDialog.xaml.cs) with the handbook as its page.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
	internal partial class CoverPageDialog
	{
		private Handbook Handbook
		{
			get { return (Handbook)DataContext; }
		}
		public CoverPageDialog()
		{
			InitializeComponent();
		}
		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= Window_Loaded;
			// Keeps the page's aspect ratio. For example, 8.5 by 11 paper with a height of 300
			// gives a width of 8.5/11×300×2 ≈ 463.6. Square paper leaves both sizes unchanged.
			if (Handbook.PaperHeight > Handbook.PaperWidth)
				PageBorderContainer.Width = (Handbook.PaperWidth/ Handbook.PaperHeight) * PageBorderContainer.ActualHeight * 2;
			else if (Handbook.PaperWidth > Handbook.PaperHeight)
				PageBorderContainer.Height = (Handbook.PaperHeight / Handbook.PaperWidth) * PageBorderContainer.ActualWidth / 2;
			// Margins are a fraction of the paper, e.g. a left margin of 1 on a width of 8.5 with
			// 170 shown gives 20.
			ImageBorder.Margin =
				new Thickness(
					Handbook.LeftMargin / Handbook.PaperWidth*PageBorder.ActualWidth,
					Handbook.TopMargin / Handbook.PaperHeight * PageBorder.ActualHeight * 2,
					Handbook.RightMargin / Handbook.PaperWidth * PageBorder.ActualWidth,
					0
				);
			MarginsRectangle.Margin =
				new Thickness(
					Handbook.LeftMargin / Handbook.PaperWidth * PageBorder.ActualWidth,
					Handbook.TopMargin / Handbook.PaperHeight * PageBorder.ActualHeight * 2,
					Handbook.RightMargin / Handbook.PaperWidth * PageBorder.ActualWidth,
					-1
				);
		}
		private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// If validation fails, the dialog stays open and nothing is saved.
			if (!this.Validate(false)) return;
			Entities.SaveChanges();
            DialogResult = true;
            Close();
		}
		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Discards every unsaved change held by Entities, not only this dialog's.
			Entities.RevertAllChanges();
			DialogResult = false;
			Close();
		}
	}
}
