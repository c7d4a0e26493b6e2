using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar
{
    /// <summary>
    /// Adds or edits a note on the employer's calendar. Save commits the note; closing otherwise
    /// discards it (the caller commits earlier edits before opening the dialog).
    /// </summary>
    public partial class NoteDialog
    {
        public NoteDialog(EmployerCalendarNote note)
        {
            DataContext = note;
            InitializeComponent();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.SaveChanges();
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.RevertAllChanges();
            DialogResult = false;
            Close();
        }
    }
}
