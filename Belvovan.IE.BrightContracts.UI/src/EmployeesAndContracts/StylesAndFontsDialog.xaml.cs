/*
 * Runs a dialog for editing the contract font and page settings held by the ContractsSettings data
 * context, with a live preview. The constructor fills the font list and picks a random sample
 * sentence before the XAML loads. Once loaded, the dialog scales the page preview to the paper
 * size and margins. Typeface combo boxes and a sample text block are linked to the settings by
 * reflection and by bindings built from a property-name prefix. Saving validates and commits the
 * shared entity context, and closing reverts it.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Utilities;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    internal partial class StylesAndFontsDialog
    {
        /// <summary>
        /// Dependency property so the preview heading in the XAML updates when UpdatePangram
        /// switches between body and heading styles.
        /// </summary>
        public string PreviewTitle
        {
            get { return (string)GetValue(PreviewTitleProperty); }
            set { SetValue(PreviewTitleProperty, value); }
        }

        public static readonly DependencyProperty PreviewTitleProperty = DependencyProperty.Register("PreviewTitle", typeof(string), typeof(StylesAndFontsDialog));

        public string Pangram {
            get { return (string)GetValue(PangramProperty); }
            set { SetValue(PangramProperty, value); }
        }

        public static readonly DependencyProperty PangramProperty = DependencyProperty.Register("Pangram", typeof(string), typeof(StylesAndFontsDialog));

        /// <summary>
        /// Valid only while the DataContext is a ContractsSettings; any other non-null object makes
        /// the cast throw.
        /// </summary>
        private ContractsSettings ContractsSettings
        {
            get { return (ContractsSettings)DataContext; }
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public StylesAndFontsDialog()
        {
            // Set before InitializeComponent so the XAML bindings find the sorted list when they
            // are first evaluated; a plain List property gives no change notice if it is replaced
            // later.
            FontFamilies = Fonts.SystemFontFamilies.OrderBy(e => e.Source).ToList();
            string[] pangrams = { "Sphinx of black quartz, judge my vow.", "The five boxing wizards jump quickly.", "Jackdaws love my big sphinx of quartz.", "Woven silk pyjamas exchanged for blue quartz.", "Pack my box with five dozen liquor jugs.", "Amazingly few discotheques provide jukeboxes.", "The quick brown fox jumps over a lazy dog." };
            PreviewTitle = "Body Text";
            // Next(0, Length) returns an index from 0 to 6, so any of the seven sentences can be
            // chosen.
            Pangram = pangrams[new Random().Next(0, pangrams.Length)];
            InitializeComponent();
        }

        public List<FontFamily> FontFamilies { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaching makes the sizing run only once, on the first Loaded, when ActualWidth and
            // ActualHeight hold laid-out values.
            Loaded -= Window_Loaded;
            // Portrait paper sets the container width. For example, 210 by 297 paper with an
            // ActualHeight of 300 gives 210/297*300*2, about 424. Square paper matches neither
            // branch and keeps the XAML size.
            if (ContractsSettings.PaperHeight > ContractsSettings.PaperWidth)
                PageBorderContainer.Width = ContractsSettings.PaperWidth / ContractsSettings.PaperHeight * PageBorderContainer.ActualHeight * 2;
            else if (ContractsSettings.PaperWidth > ContractsSettings.PaperHeight)
                PageBorderContainer.Height = ContractsSettings.PaperHeight / ContractsSettings.PaperWidth * PageBorderContainer.ActualWidth / 2;
            // Each margin is scaled from paper units to the rendered border. For example, a left
            // margin of 20 on 200-wide paper with a 400-wide border gives 40. The top margin is
            // also doubled, and the bottom margin is 0 here but -1 for the rectangle below.
            ImageBorder.Margin = new Thickness(ContractsSettings.LeftMargin / ContractsSettings.PaperWidth * PageBorder.ActualWidth, ContractsSettings.TopMargin / ContractsSettings.PaperHeight * PageBorder.ActualHeight * 2, ContractsSettings.RightMargin / ContractsSettings.PaperWidth * PageBorder.ActualWidth, 0);
            MarginsRectangle.Margin = new Thickness(ContractsSettings.LeftMargin / ContractsSettings.PaperWidth * PageBorder.ActualWidth, ContractsSettings.TopMargin / ContractsSettings.PaperHeight * PageBorder.ActualHeight * 2, ContractsSettings.RightMargin / ContractsSettings.PaperWidth * PageBorder.ActualWidth, -1);
        }

        private void TypefaceComboBox_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops it from bubbling to parent elements.
            args.Handled = true;
            if (DataContext == null)
                return;
            var comboBox = (ComboBox)sender;
            var items = (List<TypefaceListBoxItem>)comboBox.ItemsSource;
            // The prefix comes from the ElementName of the ItemsSource binding, so the family
            // combo box must be named with a "FontFamilyComboBox" suffix. The prefix then picks
            // the matching FontStretch, FontWeight and FontStyle properties on the settings.
            string prefix = comboBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).ParentBinding.ElementName.SubstringBefore("FontFamilyComboBox");
            PropertyInfo fontStretchProperty = ContractsSettings.GetType().GetProperty(prefix + "FontStretch");
            PropertyInfo fontWeightProperty = ContractsSettings.GetType().GetProperty(prefix + "FontWeight");
            PropertyInfo fontStyleProperty = ContractsSettings.GetType().GetProperty(prefix + "FontStyle");
            // The current settings are formatted as "stretch-weight-style" and compared with each
            // item's Identifier. If the new family has no such typeface, the settings fall back to
            // the first item, which requires the list to be non-empty.
            if (!items.Any(e => String.CompareOrdinal(e.Identifier, String.Format("{0}-{1}-{2}", fontStretchProperty.GetValue(ContractsSettings, null), fontWeightProperty.GetValue(ContractsSettings, null), fontStyleProperty.GetValue(ContractsSettings, null))) == 0)) {
                TypefaceListBoxItem selectedTypeface = items.First();
                fontStretchProperty.SetValue(ContractsSettings, selectedTypeface.Stretch.ToString(), null);
                fontWeightProperty.SetValue(ContractsSettings, selectedTypeface.Weight.ToString(), null);
                fontStyleProperty.SetValue(ContractsSettings, selectedTypeface.Style.ToString(), null);
            }
            // Forces the multi-binding to re-read the settings, which may have just been
            // rewritten, so the selection shows a typeface that exists.
            BindingOperations.GetMultiBindingExpression(comboBox, Selector.SelectedValueProperty).UpdateTarget();
        }

        private void FontPanel_PreviewMouseDown(object sender, MouseButtonEventArgs args)
        {
            UpdatePangram((string)((FrameworkElement)sender).Tag);
        }
        
        private void UpdatePangram(string propertyPrefix)
        {
            // Only "Body" and "Heading1" change the title; any other prefix keeps the previous
            // one.
            if (String.CompareOrdinal(propertyPrefix, "Body") == 0)
                PreviewTitle = "Body Text";
            else if (String.CompareOrdinal(propertyPrefix, "Heading1") == 0)
                PreviewTitle = "Heading";
            // The bindings have no explicit source, so they resolve against the inherited
            // ContractsSettings data context through the prefixed property names.
            _pangramTextBlock.SetBinding(TextBlock.FontFamilyProperty, new Binding(propertyPrefix + "FontFamilyName"));
            _pangramTextBlock.SetBinding(TextBlock.FontStretchProperty, new Binding(propertyPrefix + "FontStretch"));
            _pangramTextBlock.SetBinding(TextBlock.FontWeightProperty, new Binding(propertyPrefix + "FontWeight"));
            _pangramTextBlock.SetBinding(TextBlock.FontStyleProperty, new Binding(propertyPrefix + "FontStyle"));
            _pangramTextBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(propertyPrefix + "FontSize"));
            _pangramTextBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(propertyPrefix + "FontColor"));
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // If validation fails, nothing is saved and the dialog stays open.
            if (!this.Validate(false))
                return;
            Entities.SaveChanges();
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Reverts the shared entity context, so unsaved edits made through this dialog's
            // bindings are discarded.
            Entities.RevertAllChanges();
            DialogResult = false;
            Close();
        }
    }
}
