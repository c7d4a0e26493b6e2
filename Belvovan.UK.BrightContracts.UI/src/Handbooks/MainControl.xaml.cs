using System.ComponentModel;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// The handbook screen: until the handbook is set up, the choice of its optional sections;
    /// then its sections, the selected one's content, and the optional sections and header and
    /// footer dialogs. Path: Section[Id=n] selects a section.
    /// </summary>
    internal partial class MainControl : INavigationPathHandler
    {
        public MainControl()
        {
            InitializeComponent();
        }

        private Handbook Handbook => Entities.Handbook;

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            RefreshSections();
            Handbook.HandbookSectionAdded += (s, a) => RefreshSections();
            Handbook.HandbookSectionRemoved += (s, a) => RefreshSections();

            if (!Handbook.IsSetup)
            {
                // Drawn over the whole screen until the user has chosen the optional sections.
                SetupHandbookControlContainer.Content = new SetupHandbookControl { DataContext = Handbook };
                Handbook.PropertyChanged += Handbook_PropertyChanged;
            }
        }

        private void Handbook_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName != "IsSetup" || !Handbook.IsSetup) return;

            Handbook.PropertyChanged -= Handbook_PropertyChanged;
            SetupHandbookControlContainer.Content = null;
        }

        private void RefreshSections()
        {
            HandbookSectionsTreeView.ItemsSource = Handbook.HandbookSections.Where(e => e.ParentSection == null).OrderBy(e => e.Order).ToList();
        }

        private void HandbookSectionsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> args)
        {
            HandbookSectionControl.DataContext = HandbookSectionsTreeView.SelectedItem;
        }

        private void OptionalSectionsButton_Click(object sender, RoutedEventArgs args)
        {
            Entities.SaveChanges();

            var dialog = new OptionalHandbookSectionsDialog { OwnerControl = this };
            if (dialog.ShowDialog() != true) return;

            var options = dialog.GetSelectedHandbookSectionOptions();
            if (options.Count == 0) return;

            Handbook.AddPredefinedSections(options.Select(e => e.Id), true);
            Entities.SaveChanges();
        }

        private void HeaderAndFooterButton_Click(object sender, RoutedEventArgs args)
        {
            new HeaderAndFooterDialog { DataContext = Handbook, OwnerControl = this }.ShowDialog();
        }

        public void Navigate(NavigationPath path)
        {
            var instruction = path.Instructions.FirstOrDefault(e => e.HasParameter("Id"));
            if (instruction == null) return;

            var id = long.Parse(instruction["Id"]);
            HandbookSectionControl.DataContext = Handbook.HandbookSections.FirstOrDefault(e => e.Id == id);
        }
    }
}
