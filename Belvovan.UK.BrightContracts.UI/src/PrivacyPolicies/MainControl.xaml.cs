using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightContracts.UI.PrivacyPolicies
{
    /// <summary>
    /// The privacy policy screen: its sections, the selected one's content, and the optional
    /// sections dialog. Path: Section[Id=n] selects a section.
    /// </summary>
    internal partial class MainControl : INavigationPathHandler
    {
        public MainControl()
        {
            InitializeComponent();
        }

        private PrivacyPolicy PrivacyPolicy => Entities.PrivacyPolicy;

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            RefreshSections();
            PrivacyPolicy.PrivacyPolicySectionAdded += (s, a) => RefreshSections();
            PrivacyPolicy.PrivacyPolicySectionRemoved += (s, a) => RefreshSections();
        }

        private void RefreshSections()
        {
            PrivacyPolicySectionsTreeView.ItemsSource = PrivacyPolicy.PrivacyPolicySections.Where(e => e.ParentSection == null).OrderBy(e => e.Order).ToList();
        }

        private void PrivacyPolicySectionsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> args)
        {
            PrivacyPolicySectionControl.DataContext = PrivacyPolicySectionsTreeView.SelectedItem;
        }

        private void OptionalSectionsButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.SaveChanges();

            var dialog = new OptionalPrivacyPolicySectionsDialog { OwnerControl = this };
            if (dialog.ShowDialog() != true) return;

            var options = dialog.GetSelectedPrivacyPolicySectionOptions();
            if (options.Count == 0) return;

            PrivacyPolicy.AddPredefinedSections(options.Select(e => e.Id), true);
            Entities.SaveChanges();
        }

        public void Navigate(NavigationPath path)
        {
            var instruction = path.Instructions.FirstOrDefault(e => e.HasParameter("Id"));
            if (instruction == null) return;

            var id = long.Parse(instruction["Id"]);
            PrivacyPolicySectionControl.DataContext = PrivacyPolicy.PrivacyPolicySections.FirstOrDefault(e => e.Id == id);
        }
    }
}
