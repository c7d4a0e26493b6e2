using System;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Revenue
{
    /// <summary>
    /// Builds one P60 page per employee, each from the chosen template's XAML and filled through
    /// its field map (Resources/Templates/P60/&lt;template&gt;.xaml and .map.xml).
    /// </summary>
    public class P60Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object[] _p60s;
        private readonly string _template;
        private readonly XmlDocument _xmlDataMap;

        private int _pageIndex;

        public P60Document(object[] p60s, string template) : base(MeasurementUnit.Millimetre)
        {
            _p60s = p60s;
            _template = template;

            ProjectedNumberOfPages = _p60s.Length;

            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(System.Windows.Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.IE.BrightPay.UI;component/Resources/Templates/P60/{0}.map.xml", template))).Stream);
        }

        public override bool AddNextPage()
        {
            AddPageFromResource("pack://application:,,,/Belvovan.IE.BrightPay.UI;component/Resources/Templates/P60/" + _template + ".xaml");

            Map(_xmlDataMap, _p60s[_pageIndex], 0);

            return ++_pageIndex < ProjectedNumberOfPages;
        }
    }
}
