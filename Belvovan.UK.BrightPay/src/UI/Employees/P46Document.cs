/*
 * Builds a printable P46 of up to two pages, each made from a XAML page template and an XML data
 * map that binds the `_p46` object into it. Both resources are read from the `_template` folder.
 * Each call to `AddNextPage` adds the first page still pending and clears its flag. It returns
 * whether a further page is still expected.
 */
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;
using System.IO;
using System;
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class P46Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object _p46;
        private readonly string _template;

        /// <summary>
        /// Cleared once their page is added, so each page is emitted at most once.
        /// </summary>
        private bool _isPage1Included;
        private bool _isPage2Included;

        public P46Document(object p46, string template, bool isPage1Included, bool isPage2Included)
            : base(MeasurementUnit.Milimeter)
        {
            _p46 = p46;
            _template = template;

            _isPage1Included = isPage1Included;
            _isPage2Included = isPage2Included;

            // Either page can be left out, so this ranges from 0 to 2; with neither page, the
            // first call adds nothing and returns false.
            ProjectedNumberOfPages = (isPage1Included ? 1 : 0) + (isPage2Included ? 1 : 0);
        }

        /// <summary>
        /// Counts calls to `AddNextPage`; compared with `ProjectedNumberOfPages` to decide whether
        /// to keep going.
        /// </summary>
        private int _i;

        public override bool AddNextPage()
        {
            if (_isPage1Included)
            {
                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P46/{0}/Page 1.xaml", _template));

                var xmlDataMap = new XmlDocument();
                xmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P46/{0}/Page 1.map.xml", _template))).Stream);

                Map(xmlDataMap, _p46, 0);

                _isPage1Included = false;
            }
            else if (_isPage2Included)
            {
                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P46/{0}/Page 2.xaml", _template));

                var xmlDataMap = new XmlDocument();
                xmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P46/{0}/Page 2.map.xml", _template))).Stream);

                Map(xmlDataMap, _p46, 0);

                _isPage2Included = false;
            }

            // With both pages, call one adds page 1 and gives 1 < 2 (true); call two adds page 2
            // and gives 2 < 2 (false).
            return (++_i) < ProjectedNumberOfPages;
        }
    }
}
