using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Controls;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Interaction logic for ViewChangesControl.xaml
    /// </summary>
    internal partial class ViewChangesControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor for the ViewChangesControl class
        /// </summary>
        public ViewChangesControl()
        {
            // The collection is created before InitializeComponent so the ItemsSource binding
            // finds it. The setter raises no change notification, so the collection should be
            // refilled rather than replaced.
            HandbookSections = new ObservableCollection<ChangedHandbookSection>();
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Collection of changed handbook sections to bind to the screen
        /// </summary>
        public ObservableCollection<ChangedHandbookSection> HandbookSections { get; set; }

        #endregion

        #region Loaded Event Handler

        /// <summary>
        /// This event handler is used to populate the control on th Loaded event. This
        /// method is unsubscribed after executing to ensure it is only executed once.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribe from this event so its is only called once
            Loaded -= UserControl_Loaded;

            // Macke sure control is cleared
            HandbookSections.Clear();

            // Get the current users last modified datetime
            var employee = DataContext as Employee;

            // Used when the DataContext is not an Employee, or the employee has never had a
            // handbook date.
            if (employee == null || employee.DateOfHandbook == null)
            {
                // Fall back to the employee with the most recent handbook
                employee = Entities.Employees.Where(e => e.DateOfHandbook != null).OrderByDescending(e => e.DateOfHandbook).FirstOrDefault();
            }

            // Still null when no employee has a handbook date, and the list then stays empty.
            if ( employee == null || employee.DateOfHandbook == null)
            {
                // No user, return
                return;
            }

            // Get the archived handbook for the employees previous handbook
            var archivedHandbook =
                (from e in Entities.ArchivedHandbooks
                 where e.Date == employee.DateOfHandbook.Value
                 select e).FirstOrDefault();

            // The archive is matched by exact equality with the employee's handbook date. If no
            // archive has that date, nothing is listed.
            if (archivedHandbook == null)
            {
                // No archived handbook matches the employee's handbook date, return
                return;
            }

            // Loop throught all the current handbook sections that have been updated recently
            foreach (var handbookSection in from e in Entities.HandbookSections where e.DateLastUpdated > archivedHandbook.Date orderby e.DateLastUpdated select e)
            {
                // Create a changed handbook section
                var changedHandbookSection = new ChangedHandbookSection {Title = handbookSection.Title};

                // Check if the handbook section has been modified or created
                if (archivedHandbook.HandbookSections.Any(e => e.HandbookSectionId == handbookSection.Id))
                {
                    // The section has been modified
                    changedHandbookSection.IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/edit-page-16x16.png"));
                    // Sections with a null DateLastUpdated fail the > comparison in the query, so
                    // Value is always set here. The text reads like "Updated - 14:05, 3 March
                    // 2011", with the month name taken from the current culture.
                    changedHandbookSection.Description = "Updated - " + handbookSection.DateLastUpdated.Value.ToString("HH:mm, d MMMM yyyy");
                }
                else
                {
                    // The section has been created since the last update
                    changedHandbookSection.IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/add-page-16x16.png"));
                    // The section is absent from the archived handbook, so it counts as new. Added
                    // and updated entries come first, ordered by update time, and deleted ones
                    // follow.
                    changedHandbookSection.Description = "Added - " + handbookSection.DateLastUpdated.Value.ToString("HH:mm, d MMMM yyyy");
                }

                // Add the changed handbook section to the collection to display
                HandbookSections.Add(changedHandbookSection);
            }

            // Get a list of all the current handbook section ids
            var ids = (from e in Entities.HandbookSections
                      select e.Id).ToList();

            // Loop through the archived handbook sections that belonged to the current archived handbook
            foreach (var archivedHandbooksection in archivedHandbook.HandbookSections.Where(e => !ids.Contains(e.HandbookSectionId)))
            {
                // Create a new changed handbook section
                var changedHandbookSection = new ChangedHandbookSection {Title = archivedHandbooksection.Title, IconImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/delete-page-16x16.png")), Description = "Deleted"};

                // Add the changed handbook section to the collection to display
                HandbookSections.Add(changedHandbookSection);
            }
        }

        #endregion

        #region ChangedHandbookSection Class Declaration
        
        /// <summary>
        /// Class to encapsulate information on handbook sections that have been added/modified/removed
        /// </summary>
        public class ChangedHandbookSection
        {
            /// <summary>
            /// Image source for an icon
            /// </summary>
            public ImageSource IconImageSource { get; set; }

            /// <summary>
            /// The title of the handbook section
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// The description of what happened to the handbook section
            /// </summary>
            public string Description { get; set; }
        }

        #endregion
    }
}
