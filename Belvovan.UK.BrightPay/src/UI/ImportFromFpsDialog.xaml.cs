/*
 * Shows employees read from an FPS as a checklist and imports the ticked ones. The constructor
 * wraps each employee in a Selectable that starts selected and exposes the list through ViewSource
 * for binding. The Select All and Select None commands change those flags in place. OK collects
 * the selected items, checks with App.CanAddEmployee that the whole batch may be added, runs
 * FpsEmployee.Import, reports the outcome and closes with DialogResult true.
 */
namespace Belvovan.UK.BrightPay.UI
{
   using static Belvovan.UK.BrightPay.Data.FpsReader;
   using Belvovan.Utilities;
   using Belvovan.Windows;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows;
   using System.Windows.Data;
   using System.Windows.Input;

   public partial class ImportFromFpsDialog : Belvovan.UK.BrightPay.Controls.Window
   {
      public CollectionViewSource ViewSource
      {
         get;
         set;
      }

      public ImportFromFpsDialog(IEnumerable<FpsEmployee> fpsEmployees)
      {
         // ViewSource is set before InitializeComponent because the property raises no change
         // notification, so bindings created during initialization must find it already populated.
         this.ViewSource = new CollectionViewSource()
         {
            Source = fpsEmployees.Select(e => new Selectable<FpsEmployee>(e, true)).ToList()
         };

         this.InitializeComponent();
      }

      void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
      {
         // Casts back to the List built in the constructor and flips flags on the existing items,
         // so no items are added or replaced.
         foreach (Selectable<FpsEmployee> fpsEmployee in this.ViewSource.Source as List<Selectable<FpsEmployee>>)
         {
            fpsEmployee.IsSelected = true;
         }
      }

      void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
      {
         foreach (Selectable<FpsEmployee> fpsEmployee in this.ViewSource.Source as List<Selectable<FpsEmployee>>)
         {
            fpsEmployee.IsSelected = false;
         }
      }

      void OkButton_Click(object sender, RoutedEventArgs args)
      {
         // For example, five rows with two ticked gives a list of two FpsEmployee items.
         List<FpsEmployee> fpsEmployees = (this.ViewSource.Source as List<Selectable<FpsEmployee>>).Where(e => e.IsSelected).Select(e => e.Item).ToList();

         // With nothing selected, only a message is shown and the dialog stays open.
         if (!fpsEmployees.Any())
         {
            MessageDialog md = new MessageDialog()
            {
               Title = "Import from FPS",
               Message = "No employees have been selected.",
               AdditionalInformation = "Please select at least one employee to import.",
               Owner = this
            };

            md.ShowDialog();
            return;
         }

         // The whole count is checked at once, so a false result imports nobody and leaves the
         // dialog open.
         if (!(Application.Current as App).CanAddEmployee(this.Entities, fpsEmployees.Count, null, null))
         { // if we can't add all these employees, cancel the import.
            return;
         }

         this.Dispatcher.Invoke(() => Mouse.OverrideCursor = Cursors.Wait);

         FpsEmployee.Import(this.Entities, fpsEmployees, out int importCount, out int selectedCount);

         this.Dispatcher.Invoke(() => Mouse.OverrideCursor = null);

         string message;
         // Five of five gives "Five employees were successfully imported." in word form, while
         // four of five gives "4 of 5 employees were successfully imported."
         if (importCount == selectedCount)
         {
            message = string.Format("{0} employee{1} successfully imported.", Int32Utilities.ToWordString(importCount, true), importCount == 1 ? " was" : "s were");
         }
         else
         {
            message = string.Format("{0} of {1} employees were successfully imported.", importCount, selectedCount);
         }

         MessageDialog resultDialog = new MessageDialog()
         {
            Title = "Import from FPS",
            Message = message,
            Owner = this
         };

         resultDialog.ShowDialog();

         // DialogResult becomes true only on this path, after an import has run.
         this.DialogResult = true;
         this.Close();
      }

      void CancelButton_Click(object sender, RoutedEventArgs args)
      {
         this.DialogResult = false;
         this.Close();
      }
   }
}
