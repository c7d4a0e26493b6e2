using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// Picks the employees whose letter is made available on self service, and the date it
    /// becomes available (no date withdraws it); the caller applies both on OK.
    /// </summary>
    public partial class SelfServiceLettersDialog
    {
        public static readonly DependencyProperty AvailabilityDateProperty = DependencyProperty.Register(nameof(AvailabilityDate), typeof(DateTime?), typeof(SelfServiceLettersDialog));

        public DateTime? AvailabilityDate
        {
            get => (DateTime?)GetValue(AvailabilityDateProperty);
            set => SetValue(AvailabilityDateProperty, value);
        }

        public List<Selectable<Payslip>> Payslips { get; }

        public SelfServiceLettersDialog(IEnumerable<Payslip> payslips, DateTime? availabilityDate)
        {
            Payslips = payslips.Select(e => new Selectable<Payslip>(e, true)).ToList();
            AvailabilityDate = availabilityDate;
            InitializeComponent();
        }

        public IEnumerable<Payslip> GetSelectedPayslips() => Payslips.Where(e => e.IsSelected).Select(e => e.Item).ToList();

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
