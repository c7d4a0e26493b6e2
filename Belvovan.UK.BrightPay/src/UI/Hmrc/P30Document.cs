/*
 * Builds fixed documents for P30 and P60 forms, one page per dictionary in the supplied array.
 * Each constructor stores the array and template name, sets the projected page count to the array
 * length, and loads the template's XML data map once. Each AddNextPage call then adds the
 * template's XAML page, passes the shared map and the current dictionary to Map, and advances the
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    public class P30Document : AsyncronousFixedDocumentBuilder
    {
        private readonly Dictionary<string, object>[] _p30s;
        private readonly string _template;

        /// <summary>
        /// Index of the next dictionary to render. AddNextPage both reads it and advances it.
        /// </summary>
        private int _i;

        private readonly XmlDocument _xmlDataMap;

        public P30Document(Dictionary<string, object>[] p30s, string template) : base(MeasurementUnit.Millimetre)
        {
            _p30s = p30s;
            _template = template;

            ProjectedNumberOfPages = _p30s.Length;

            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(System.Windows.Application.GetResourceStream(
                        new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P30/" +
                                template + ".map.xml")).Stream);
        }

        public override bool AddNextPage()
        {
            AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P30/" + _template +
                                ".xaml");
            Map(_xmlDataMap, _p30s[_i], 0);
            // Tells the caller whether another page remains. With three entries, the calls at _i
            // 0, 1 and 2 return true, true and then false.
            return (++_i < ProjectedNumberOfPages);
        }
    }

    public class P60Document : AsyncronousFixedDocumentBuilder
    {
        private readonly Dictionary<string, object>[] _p60s;
        private readonly string _template;

        private int _i;

        private readonly XmlDocument _xmlDataMap;

        public P60Document(Dictionary<string, object>[] p60s, string template) : base(MeasurementUnit.Millimetre)
        {
            _p60s = p60s;
            _template = template;

            ProjectedNumberOfPages = _p60s.Length;

            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(
                System.Windows.Application.GetResourceStream(
                    new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P60/{0}.map.xml",
                        template)))
                            .Stream);
        }

        
        /// <summary>
        /// The array must hold at least one entry, because the first call reads index zero without
        /// checking the length.
        /// </summary>
        public override bool AddNextPage()
        {
            AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P60/" + _template + ".xaml");


            Map(_xmlDataMap, _p60s[_i], 0);

            return (++_i < ProjectedNumberOfPages);
        }
    }
}
