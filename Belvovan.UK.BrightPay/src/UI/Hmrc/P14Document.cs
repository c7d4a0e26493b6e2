using System;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    /// <summary>
    /// Lays out one P14 page per entry, each from the template's P14 page and field map (the pages
    /// P35Document adds after the return).
    /// </summary>
    public class P14Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object[] _p14s;
        private readonly string _template;

        private int _i;

        private readonly XmlDocument _xmlDataMap;

        public P14Document(object[] p14s, string template) : base(MeasurementUnit.Milimeter)
        {
            _p14s = p14s;
            _template = template;

            ProjectedNumberOfPages = _p14s.Length;

            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(System.Windows.Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P14/{0}.map.xml", _template))).Stream);
        }

        public override bool AddNextPage()
        {
            AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P14/{0}.xaml", _template));
            Map(_xmlDataMap, _p14s[_i], 0);
            return (++_i) < ProjectedNumberOfPages;
        }
    }
}
