/*
 * Code-behind for a WPF dialog that edits the font settings of the Handbook held in DataContext
 * for body text and six heading levels. Handbook properties are addressed by joining a prefix such
 * as "Body" or "Heading3" to a suffix such as "FontStretch", both through reflection in the
 * typeface handler and through bindings built in UpdatePangram. Clicking a font panel rebinds the
 * preview text to that prefix, and loading starts on "Body". Save validates, commits Entities and
 * closes with true, while Close reverts Entities and closes with false.
 */
using System;
using System.Collections.Generic;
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
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    internal partial class StylesAndFontsDialog
    {
        public static readonly DependencyProperty PreviewTitleProperty = DependencyProperty.Register("PreviewTitle", typeof(string), typeof(StylesAndFontsDialog), null);

        public static readonly DependencyProperty PangramProperty = DependencyProperty.Register("Pangram", typeof(string), typeof(StylesAndFontsDialog), null);

        public string PreviewTitle
        {
            get { return (string)GetValue(PreviewTitleProperty); }
            set { SetValue(PreviewTitleProperty, value); }
        }

        public string Pangram
        {
            get { return (string)GetValue(PangramProperty); }
            set { SetValue(PangramProperty, value); }
        }

        public List<FontFamily> FontFamilies { get; set; }

        private Handbook Handbook
        {
            get { return (Handbook)DataContext; }
        }

        public StylesAndFontsDialog()
        {
            // Sorted by Source so the family list reads alphabetically by name.
            FontFamilies = Fonts.SystemFontFamilies.OrderBy(e => e.Source).ToList();

            string[] pangrams = new string[]
            {
                "Sphinx of black quartz, judge my vow.",
                "The five boxing wizards jump quickly.",
                "Jackdaws love my big sphinx of quartz.",
                "Woven silk pyjamas exchanged for blue quartz.",
                "Pack my box with five dozen liquor jugs.",
                "Amazingly few discotheques provide jukeboxes.",
                "The quick brown fox jumps over a lazy dog."
            };

            PreviewTitle = "Body Text";
            // Next's upper bound is exclusive, so the index runs from 0 to 6 and picks one of the
            // seven sentences.
            Pangram = pangrams[new Random().Next(0, pangrams.Length)];

            // Both values are set before the markup is loaded, so they are in place when the
            // window is built.
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaching makes the Body preview setup run only once, even if Loaded is raised
            // again.
            Loaded -= Window_Loaded;
            UpdatePangram("Body");
        }

        private void TypefaceComboBox_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking it handled keeps TargetUpdated from bubbling to ancestor elements.
            args.Handled = true;

            // The reflection below reads and writes Handbook, so nothing can be done until a
            // DataContext exists.
            if (DataContext == null)
            {
                return;
            }

            ComboBox comboBox = (ComboBox)sender;
            List<TypefaceListBoxItem> items = (List<TypefaceListBoxItem>)comboBox.ItemsSource;
            // The prefix comes from the ElementName of the ItemsSource binding and the text
            // "FontFamilyComboBox", so the property lookups below only resolve when element names
            // follow that prefix-plus-suffix pattern.
            string prefix = StringUtilities.SubstringBefore(comboBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).ParentBinding.ElementName, "FontFamilyComboBox");

            PropertyInfo fontStretchProperty = Handbook.GetType().GetProperty(prefix + "FontStretch");
            PropertyInfo fontWeightProperty = Handbook.GetType().GetProperty(prefix + "FontWeight");
            PropertyInfo fontStyleProperty = Handbook.GetType().GetProperty(prefix + "FontStyle");

            // Typefaces are matched by an identifier of the form "stretch-weight-style", for
            // example "Normal-Bold-Italic". When the newly chosen family offers no typeface
            // matching the Handbook's current values, the first typeface is used instead.
            if (!items.Any(e => string.CompareOrdinal(e.Identifier, string.Format("{0}-{1}-{2}", fontStretchProperty.GetValue(Handbook, null), fontWeightProperty.GetValue(Handbook, null), fontStyleProperty.GetValue(Handbook, null))) == 0))
            {
                TypefaceListBoxItem item = items.First();
                // The Handbook keeps stretch, weight and style as strings, so each value is stored
                // through ToString.
                fontStretchProperty.SetValue(Handbook, item.Stretch.ToString(), null);
                fontWeightProperty.SetValue(Handbook, item.Weight.ToString(), null);
                fontStyleProperty.SetValue(Handbook, item.Style.ToString(), null);
            }

            // Refreshing the SelectedValue multibinding makes the combo box show the typeface that
            // is now stored, including a fallback set above.
            BindingOperations.GetMultiBindingExpression(comboBox, Selector.SelectedValueProperty).UpdateTarget();
        }

        private void FontPanel_PreviewMouseDown(object sender, MouseButtonEventArgs args)
        {
            // Each font panel's Tag holds the property prefix of the style it edits.
            UpdatePangram((string)((FrameworkElement)sender).Tag);
        }

        private void UpdatePangram(string propertyPrefix)
        {
            // An unknown prefix leaves the title as it was, but the bindings below are still
            // rebuilt with that prefix.
            if (string.CompareOrdinal(propertyPrefix, "Body") == 0)
            {
                PreviewTitle = "Body Text";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading1") == 0)
            {
                PreviewTitle = "Primary Heading";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading2") == 0)
            {
                PreviewTitle = "Secondary Heading";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading3") == 0)
            {
                PreviewTitle = "Tertiary Heading";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading4") == 0)
            {
                PreviewTitle = "Quaternary Heading";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading5") == 0)
            {
                PreviewTitle = "Quinary Heading";
            }
            else if (string.CompareOrdinal(propertyPrefix, "Heading6") == 0)
            {
                PreviewTitle = "Senary Heading";
            }

            // Source-less bindings resolve against the inherited DataContext, the Handbook, and
            // each call replaces the preview's previous binding.
            _pangramTextBlock.SetBinding(TextBlock.FontFamilyProperty, new Binding(propertyPrefix + "FontFamilyName"));
            _pangramTextBlock.SetBinding(TextBlock.FontStretchProperty, new Binding(propertyPrefix + "FontStretch"));
            _pangramTextBlock.SetBinding(TextBlock.FontWeightProperty, new Binding(propertyPrefix + "FontWeight"));
            _pangramTextBlock.SetBinding(TextBlock.FontStyleProperty, new Binding(propertyPrefix + "FontStyle"));
            _pangramTextBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(propertyPrefix + "FontSize"));
            _pangramTextBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(propertyPrefix + "FontColor"));
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // When validation fails the dialog stays open and the edits remain unsaved.
            if (!this.Validate(false))
            {
                return;
            }

            Entities.SaveChanges();
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Discarding pending edits means a cancelled dialog leaves the Handbook as it was
            // before.
            Entities.RevertAllChanges();
            DialogResult = false;
            Close();
        }
    }
}
