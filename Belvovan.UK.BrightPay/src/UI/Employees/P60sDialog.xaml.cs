using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P60sDialog.xaml
    /// </summary>
    public partial class P60sDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        #region TemplateName DependencyProperty

        /// <summary>
        /// Identifies the TemplateName dependency property.
        /// </summary>
        public static readonly DependencyProperty TemplateNameProperty =
            DependencyProperty.Register("TemplateName", typeof(String), typeof(P60sDialog),
            new PropertyMetadata("Hmrc.SingleSheet"));
            
        /// <summary>
        /// Gets or sets the template to use.
        /// </summary>
        public String TemplateName
        {
            // Defaults to "Hmrc.SingleSheet". The value is passed unchanged to the document viewer
            // when OK is pressed.
            get { return (String)GetValue(TemplateNameProperty); }
            set { SetValue(TemplateNameProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gets or sets the CollectionViewSource we are using to hold our employees.
        /// </summary>
        public CollectionViewSource EmployeesViewSource
        {
            // Source is always an ObservableCollection<Selectable<Employee>>, and the handlers
            // below cast to that type. The ordering is applied to the view, not the source.
            // GetSelectedEmployees reads the source, so it returns employees in Entities.Employees
            // order rather than the displayed order, and it re-reads IsSelected each time it is
            // enumerated.
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public P60sDialog()
        {
            // Initialise our collection view source
            this.EmployeesViewSource = new CollectionViewSource()
            {
                Source = new ObservableCollection<Selectable<Employee>>()
            };

            // Apply the correct ordering method, as defined by the user
            App.ApplyEmployeeOrderingMethod(this.EmployeesViewSource, "Item.");

            // The view source is created before InitializeComponent because the ListBox's
            // ItemsSource binds to EmployeesViewSource.View as the XAML loads.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                this.InitializeComponent();
            }
        }

        /// <summary>
        /// Handles the Loaded event of our window.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="RoutedEventArgs"/> object that describes the event arguments.</param>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribe from this event
            this.Loaded -= Window_Loaded;

            // Populate the collection with all employees, which by default are selected
            foreach (Employee item in Entities.Employees)
            {
                ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source).Add(new Selectable<Employee>(item, true));
            }
        }

        /// <summary>
        /// Handles the Executed event of our SelectAll command.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">An <see cref="ExecutedRoutedEventArgs"/> object that describes the event arguments.</param>
        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Iterate through all items in the collection and set them to be selected
            foreach (Selectable<Employee> item in ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source))
            {
                // This walks the source collection rather than the view, so every loaded employee
                // is selected whatever the view's ordering.
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Handles the Executed event of our SelectNone command.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">An <see cref="ExecutedRoutedEventArgs"/> object that describes the event arguments.</param>
        private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Iterate through all items in the collection and set them to not be selected
            foreach (Selectable<Employee> item in ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source))
            {
                // With nothing selected, OK passes an empty array to the document viewer.
                item.IsSelected = false;
            }
        }

        /// <summary>
        /// Handles the Clicked event of our Ok button.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="RoutedEventArgs"/> object that describes the event arguments.</param>
        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // Open the P60s in a new document viewer window
            this.FindWindow<MainWindow>().ShowP60DocumentViewerWindow("P60 End of Year Certificates", TemplateName, null, GetSelectedEmployees().Select(e => e.GetP60Dictionary()).ToArray());
            
            // Close the dialog
            this.DialogResult = true;
            // The ToArray above has already captured the selection before the dialog closes.
            // Setting DialogResult requires the dialog to have been opened with ShowDialog.
            this.Close();
        }

        /// <summary>
        /// Handles the Clicked event of our Cancel button.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="RoutedEventArgs"/> object that describes the event arguments.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Close the dialog
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Returns a list of all selected employees.
        /// </summary>
        /// <returns>An <see cref="IEnumerable{Employee}"/> containing all selected employees.</returns>
        public IEnumerable<Employee> GetSelectedEmployees()
        {
            // Return the selected employees
            return ((ObservableCollection<Selectable<Employee>>)this.EmployeesViewSource.Source)
                          .Where(e => e.IsSelected)
                          .Select(e => e.Item);
        }
    }
}
