using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Asks for the title of a new handbook section and the section it goes under: the one it was
    /// opened on or, for a top-level section, that section's parent chain up to the top.
    /// </summary>
    internal partial class AddHandbookSectionDialog
    {
        public List<HandbookSection> ParentSections { get; }

        public HandbookSection ParentSection { get; set; }

        public string SectionTitle { get; set; }

        public AddHandbookSectionDialog(Handbook handbook, HandbookSection parentSection)
        {
            ParentSections = new List<HandbookSection>();
            for (var section = parentSection; section != null; section = section.ParentSection)
                ParentSections.Insert(0, section);
            ParentSection = parentSection;

            InitializeComponent();
            Loaded += (s, a) => TitleTextBox.Focus();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (string.IsNullOrWhiteSpace(SectionTitle))
            {
                new Belvovan.Windows.MessageDialog { Title = "Bright Contracts", Message = "Please enter a title for the section.", Owner = this }.ShowDialog();
                return;
            }

            DialogResult = true;
            Close();
        }
    }
}
