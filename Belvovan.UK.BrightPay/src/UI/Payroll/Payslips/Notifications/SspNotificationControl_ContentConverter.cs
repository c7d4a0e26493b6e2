/*
 * Builds, as a XAML string, the information bar shown on a payslip when Statutory Sick Pay is held
 * at a previously finalised amount. It returns null, so no content is shown, for anything that is
 * not a Payslip and for a scheduled payslip. The markup holds a Reset SSP button bound to the Undo
 * command, visible only while the payslip is open. Its text binds the amounts StatutorySickPay,
 * SspDue and SspUnpaid, with StringFormat=N02 giving two decimal places. The payslip's IsOpen
 * chooses the tense of the wording.
 */
using System;
using System.Linq;
using System.Text;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Converters;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Notifications
{
    class SspNotificationControl_ContentConverter : StringToUIElementConverter
    {
        #region StringToUIElementConverter

        public override String GetXaml(Object obj)
        {
            Payslip payslip = obj as Payslip;
            if (payslip == null || payslip.IsScheduled)
            {
                return null;
            }

            StringBuilder xaml = new StringBuilder();
            // The namespaces are declared on the root element because this markup is parsed on its
            // own.
            xaml.Append("<DockPanel xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:UI=\"clr-namespace:Belvovan.UK.BrightPay.UI\">");
            xaml.Append("<Button DockPanel.Dock=\"Right\" Command=\"Undo\" Visibility=\"{Binding Path=IsOpen, Converter={StaticResource BooleanToVisibilityConverter}, Mode=OneWay}\" Margin=\"15 0 0 0\" Style=\"{StaticResource InformationBarButton}\">Reset SSP</Button>");
            xaml.Append("<TextBlock TextAlignment=\"Left\" TextWrapping=\"Wrap\" Style=\"{StaticResource InformationBarTextBlock}\">");
            // Doubled braces escape AppendFormat, so "{{Binding ...}}" is written out as "{Binding
            // ...}". An open payslip reads "was previously finalised", and any other payslip reads
            // "was finalised".
            xaml.AppendFormat("This payslip was {0}finalised with a Statutory Sick Pay (SSP) amount of <Bold>£<Run Text=\"{{Binding Path=StatutorySickPay, StringFormat=N02, Mode=OneWay}}\" /></Bold>. ", payslip.IsOpen ? "previously " : string.Empty);
            if (payslip.IsOpen)
            {
                xaml.Append("To avoid an unintentional change in pay, this amount has been maintained. ");
            }
            // An open payslip gives "is actually ... will be carried over", and any other payslip
            // gives "was actually ... has been carried over".
            xaml.AppendFormat("The total SSP due for this <Run Text=\"{{Binding Path=Period.Type.Name, Converter={{StaticResource SourceValueToLowerCaseConverter}}, Mode=OneWay}}\" /> {0} actually £<Run Text=\"{{Binding Path=SspDue, StringFormat=N02, Mode=OneWay}}\" />, and so <Bold>£<Run Text=\"{{Binding Path=SspUnpaid, StringFormat=N02, Mode=OneWay}}\" /> {1} carried over</Bold> into the next <Run Text=\"{{Binding Path=Period.Type.Name, Converter={{StaticResource SourceValueToLowerCaseConverter}}, Mode=OneWay}}\" />.", payslip.IsOpen ? "is" : "was", payslip.IsOpen ? "will be" : "has been");
            xaml.Append("</TextBlock>");
            xaml.Append("</DockPanel>");

            return xaml.ToString();
        }

        #endregion
    }
}
