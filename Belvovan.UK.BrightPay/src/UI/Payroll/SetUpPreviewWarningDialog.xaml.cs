/*
 * A confirmation window for one period type's preview periods. The constructor stores the id, name
 * and previews before InitializeComponent so the XAML can bind to them. Continue reports true and
 * Cancel reports false through DialogResult, then the window closes.
 */
using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public partial class SetUpPreviewWarningDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty PeriodTypeIdProperty = DependencyProperty.Register(nameof(PeriodTypeId), typeof(long), typeof(SetUpPreviewWarningDialog));
        public static readonly DependencyProperty PeriodTypeNameProperty = DependencyProperty.Register(nameof(PeriodTypeName), typeof(string), typeof(SetUpPreviewWarningDialog));

        public long PeriodTypeId
        {
            get => (long)GetValue(PeriodTypeIdProperty);
            set => SetValue(PeriodTypeIdProperty, value);
        }

        public string PeriodTypeName
        {
            get => (string)GetValue(PeriodTypeNameProperty);
            set => SetValue(PeriodTypeNameProperty, value);
        }

        /// <summary>
        /// A plain property with no change notification; it is assigned only in the constructor,
        /// before the XAML loads.
        /// </summary>
        public IEnumerable<PeriodPreview> PeriodPreviews
        {
            get;
            set;
        }

        public SetUpPreviewWarningDialog(long periodTypeId, string periodTypeName, IEnumerable<PeriodPreview> periodPreviews)
        {
            PeriodTypeId = periodTypeId;
            PeriodTypeName = periodTypeName;
            PeriodPreviews = periodPreviews;

            InitializeComponent();
        }

        private void ContinueButton_Click(object sender, RoutedEventArgs args)
        {
            // True tells the caller to go ahead with the set-up.
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // False tells the caller the user backed out.
            DialogResult = false;
            Close();
        }
    }
}
