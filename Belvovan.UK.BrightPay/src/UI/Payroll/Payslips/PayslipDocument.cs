using System;
using System.Collections.Generic;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Payslips printed from a payslip template: one page per payslip, filled from the payslip's
    /// printable figures (Payslip.GetPrintablePayslip) by the template's field map, which callers can
    /// read and change (XmlDataMap) before the pages are built.
    /// </summary>
    public class PayslipDocument : AsyncronousFixedDocumentBuilder
    {
        private readonly Dictionary<string, object>[] _payslips;

        private readonly string _template;

        private int _i;

        public XmlDocument XmlDataMap { get; private set; }

        public PayslipDocument(Dictionary<string, object>[] payslips, string template) : base(MeasurementUnit.Millimetre)
        {
            _payslips = payslips;
            _template = template;
            ProjectedNumberOfPages = _payslips.Length;
            XmlDataMap = new XmlDocument();
            XmlDataMap.Load(System.Windows.Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Payslip/{0}.map.xml", template))).Stream);
        }

        public override bool AddNextPage()
        {
            AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Payslip/" + _template + ".xaml");
            Map(XmlDataMap, _payslips[_i], 0);
            return ++_i < ProjectedNumberOfPages;
        }
    }
}
