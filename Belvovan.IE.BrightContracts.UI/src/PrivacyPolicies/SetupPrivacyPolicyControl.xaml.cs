using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    /// <summary>
    /// Shown over the privacy policy screen until the privacy policy is set up: offers the optional sections of the
    /// employer's definition (those not included by default) to add, then marks the privacy policy set up.
    /// </summary>
    internal partial class SetupPrivacyPolicyControl
    {
        public ObservableCollection<AdditionalPrivacyPolicySectionOption> Options { get; } = new ObservableCollection<AdditionalPrivacyPolicySectionOption>();

        public SetupPrivacyPolicyControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            var definition = new XmlDocument();
            definition.LoadXml(Entities.Employer.PrivacyPolicySectionsDefinition);

            foreach (XmlElement element in definition.SelectNodes("//PrivacyPolicySection[not(@IsIncludedByDefault)]"))
                Options.Add(new AdditionalPrivacyPolicySectionOption
                    {
                        Id = int.Parse(element.GetAttribute("Id")),
                        Name = element.GetAttribute("Title"),
                        Description = element.HasAttribute("Description") ? element.GetAttribute("Description") : null,
                        HasTextContent = element.SelectSingleNode("Content") != null
                    });
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.PrivacyPolicy.AddPredefinedSections(_listBox.SelectedItems.Cast<AdditionalPrivacyPolicySectionOption>().Select(e => e.Id), false);
            Entities.PrivacyPolicy.IsSetup = true;
            Entities.SaveChanges();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.PrivacyPolicy.IsSetup = true;
            Entities.SaveChanges();
        }
    }
}
