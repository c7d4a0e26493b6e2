using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows.Documents;
using Microsoft.Win32;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// Saves the auto enrolment letters of the employees ticked (all at first) as one PDF file on A4 paper, named
    /// after the letter (and the employee, for one).
    /// </summary>
    public partial class CreatePdfLettersDialog
    {
        private readonly string _letterName;

        public List<Selectable<Payslip>> Payslips { get; }

        public CreatePdfLettersDialog(IEnumerable<Payslip> payslips, string letterName)
        {
            Payslips = payslips.Select(e => new Selectable<Payslip>(e, true)).ToList();
            _letterName = letterName;
            InitializeComponent();
        }

        internal static DocumentInfo A4DocumentInfo => new DocumentInfo { PageWidth = 210, PageHeight = 297, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            var payslips = Payslips.Where(e => e.IsSelected).Select(e => e.Item).ToList();
            if (!payslips.Any())
                return;
            var dialog = new SaveFileDialog
            {
                FileName = payslips.Count == 1 ? $"{_letterName} - {payslips[0].Employee.FullName}.pdf" : $"{_letterName}.pdf",
                Filter = "PDF files (*.pdf)|*.pdf"
            };
            if (dialog.ShowDialog(this) != true)
                return;
            File.WriteAllBytes(dialog.FileName, PrintLettersDialog.GetLettersDocument(payslips).GetPdfBytes(null, A4DocumentInfo, null));
            DialogResult = true;
            Close();
        }
    }
}
