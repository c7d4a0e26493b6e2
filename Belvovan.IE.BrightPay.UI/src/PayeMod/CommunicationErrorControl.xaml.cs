/*
 * Code-behind for a control that sets the bool dependency property HasResponse from the
 * communication error description whenever a data binding updates its target. HasResponse becomes
 * true only when the description starts with three digits and a space, such as "123 text". It
 * becomes false for a null or empty description or a null DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    ///     Interaction logic for CommunicationErrorControl.xaml
    /// </summary>
    public partial class CommunicationErrorControl : UserControl
    {
        public bool HasResponse
        {
            get { return (bool)GetValue(HasResponseProperty); }
            set { SetValue(HasResponseProperty, value); }
        }
        public static readonly DependencyProperty HasResponseProperty =
            DependencyProperty.Register(nameof(HasResponse), typeof(bool), typeof(CommunicationErrorControl));

        public CommunicationErrorControl()
        {
            InitializeComponent();
        }

        private void CommunicationErrorDescription_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops TargetUpdated from bubbling to ancestor elements.
            args.Handled = true;

            // A DataContext of another type throws InvalidCastException here, while a null one
            // yields null through the ?. operator.
            var commErrorDesc = ((RosSubmission)DataContext)?.CommunicationErrorDescription;
            if (string.IsNullOrEmpty(commErrorDesc))
            {
                HasResponse = false;
                return;
            }

            // Revenue XML response messages have [three digit code] [a space] [message]

            HasResponse = Regex.IsMatch(commErrorDesc, @"^[0-9]{3} ");
        }
    }
}
