using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Shown over the handbook screen until the handbook is set up: offers the optional sections of the
    /// employer's definition (those not included by default) to add, then marks the handbook set up.
    /// </summary>
    internal partial class SetupHandbookControl
    {
        public ObservableCollection<AdditionalHandbookSectionOption> Options { get; } = new ObservableCollection<AdditionalHandbookSectionOption>();

        public SetupHandbookControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            var definition = new XmlDocument();
            definition.LoadXml(Entities.Employer.HandbookSectionsDefinition);

            foreach (XmlElement element in definition.SelectNodes("//HandbookSection[not(@IsIncludedByDefault)]"))
                Options.Add(new AdditionalHandbookSectionOption
                    {
                        Id = int.Parse(element.GetAttribute("Id")),
                        Name = element.GetAttribute("Title"),
                        Description = element.HasAttribute("Description") ? element.GetAttribute("Description") : null,
                        HasTextContent = element.SelectSingleNode("Content") != null
                    });
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.Handbook.AddPredefinedSections(_listBox.SelectedItems.Cast<AdditionalHandbookSectionOption>().Select(e => e.Id), false);
            Entities.Handbook.IsSetup = true;
            Entities.SaveChanges();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.Handbook.IsSetup = true;
            Entities.SaveChanges();
        }
    }
}
