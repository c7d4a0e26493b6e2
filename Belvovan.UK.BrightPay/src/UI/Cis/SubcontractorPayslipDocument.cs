using System;
using System.Collections.Generic;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Subcontractors' payment and deduction statements printed from a statement template: one page
    /// per statement, filled from SubcontractorPayslip.GetPrintablePayslip by the template's field map.
    /// </summary>
    public class SubcontractorPayslipDocument : AsyncronousFixedDocumentBuilder
    {
        private readonly Dictionary<string, object>[] _payslips;

        private readonly string _template;

        private readonly XmlDocument _xmlDataMap;

        private int _i;

        public SubcontractorPayslipDocument(Dictionary<string, object>[] payslips, string template) : base(MeasurementUnit.Millimetre)
        {
            _payslips = payslips;
            _template = template;
            ProjectedNumberOfPages = _payslips.Length;
            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(System.Windows.Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Cis/{0}.map.xml", template))).Stream);
        }

        public override bool AddNextPage()
        {
            AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Cis/" + _template + ".xaml");
            Map(_xmlDataMap, _payslips[_i], 0);
            return ++_i < ProjectedNumberOfPages;
        }
    }
}
