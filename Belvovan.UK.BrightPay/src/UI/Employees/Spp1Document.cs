/*
 * Builds a fixed two-page document from the SPP1 XAML templates. Each page loads its own map XML
 * and passes it to Map with the same object. _i selects the page and advances on every call. The
 * method returns true after the first page and false after the second.
 */
using System;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class Spp1Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object _spp1;
        private int _i;

        public Spp1Document(object spp1) : base(MeasurementUnit.Millimeter)
        {
            _spp1 = spp1;
            ProjectedNumberOfPages = 2;
        }

        public override bool AddNextPage()
        {
            // After two calls, _i is 2 or more, so later calls add nothing and return false.
            if (_i == 0)
            {
                AddPageFromResource(@"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SPP1/Hmrc.Page1.xaml");

                var sppMap = new XmlDocument();
                sppMap.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SPP1/Hmrc.Page1.map.xml"))
                        .Stream);
                Map(sppMap, _spp1);
            }
            else if (_i == 1)
            {
                AddPageFromResource(@"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SPP1/Hmrc.Page2.xaml");

                var sppMap = new XmlDocument();
                sppMap.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SPP1/Hmrc.Page2.map.xml"))
                        .Stream);
                Map(sppMap, _spp1);
            }

            // Pre-increment means the value returned is true only while a page with index _i is
            // still due.
            return ++_i < ProjectedNumberOfPages;
        }
    }
}
