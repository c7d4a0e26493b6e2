/*
 * Builds a fixed two-page document. Each page comes from its own XAML template under the SAP1
 * resources, and that page's map XML is applied to the same object through Map. _i picks which
 * page is added and counts calls. The method returns true only after the first page, telling the
 * caller a second page remains.
 */
using System;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class Sap1Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object _sap1;
        private int _i;

        public Sap1Document(object sap1) : base(MeasurementUnit.Millimeter)
        {
            _sap1 = sap1;
            ProjectedNumberOfPages = 2;
        }

        public override bool AddNextPage()
        {
            // Once _i reaches 2, neither branch runs, so no page is added and the method still
            // returns false.
            if (_i == 0)
            {
                AddPageFromResource(@"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SAP1/Hmrc.Page1.xaml");

                var sapMap = new XmlDocument();
                sapMap.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SAP1/Hmrc.Page1.map.xml"))
                        .Stream);
                Map(sapMap, _sap1);
            }
            else if (_i == 1)
            {
                AddPageFromResource(@"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SAP1/Hmrc.Page2.xaml");

                var sapMap = new XmlDocument();
                sapMap.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/SAP1/Hmrc.Page2.map.xml"))
                        .Stream);
                Map(sapMap, _sap1);
            }

            // With two pages, _i is 1 after the first call (returns true) and 2 after the second
            // (returns false).
            return ++_i < ProjectedNumberOfPages;
        }
    }
}
