using System;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Edits the dates of the parenting leave in the DataContext. OK saves the leave (which works
    /// out its pay again); Cancel puts the dates back.
    /// </summary>
    public partial class ParentingLeaveDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        private DateTime _previousStartDate;
        private DateTime _previousEndDate;

        /// <param name="isEndDateEditable">
        /// True for a leave whose end the user sets (neonatal care, parental bereavement); for the
        /// others the end date is shown only.
        /// </param>
        public ParentingLeaveDialog(bool isEndDateEditable = false)
        {
            IsEndDateEditable = isEndDateEditable;
            InitializeComponent();
        }

        public bool IsEndDateEditable { get; }

        public IParentingLeave ParentingLeave => (IParentingLeave)DataContext;

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            // Bindings edit the leave directly, so Cancel needs these to put back.
            _previousStartDate = ParentingLeave.StartDate;
            _previousEndDate = ParentingLeave.EndDate;
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false)) return;

            if (ParentingLeave.IsChanged())
            {
                ParentingLeave.OnChanged();
                Entities.SaveChanges();
            }

            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            ParentingLeave.StartDate = _previousStartDate;
            ParentingLeave.EndDate = _previousEndDate;
            DialogResult = false;
            Close();
        }
    }
}
