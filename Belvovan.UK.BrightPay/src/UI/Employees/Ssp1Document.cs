/*
 * Builds a five-page SSP1 form, one page per call, filling the first four pages from XAML
 * templates and XML maps that place values from the given object. The base builder calls
 * AddNextPage repeatedly. The counter _i picks which template to load, and the return value tells
 * the caller whether another call is needed.
 */
using System;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;


namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class Ssp1Document : AsyncronousFixedDocumentBuilder
    {
        #region Fields

        readonly object _smp1;
        /// <summary>
        /// Index of the next page to add, from 0 to 4; only AddNextPage advances it.
        /// </summary>
        int _i;

        #endregion

        #region Construction

        public Ssp1Document(object smp1) : base(MeasurementUnit.Inch)
        {
            _smp1 = smp1;

            // Fixes the page count, which also decides when AddNextPage stops returning true.
            ProjectedNumberOfPages = 5;
        }

        #endregion

        #region Implementation

        public override bool AddNextPage()
        {
            if (_i == 0)
            {
                AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page1.xaml");
                XmlDocument map = new XmlDocument();
                map.Load(Application.GetResourceStream(
                    new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page1.map.xml")).Stream);
                // Map runs after the page template is added and applies the matching map with
                // _smp1 as its data; each mapped page passes 0 as the last argument.
                Map(map, _smp1, 0);
            }
            else if (_i == 1)
            {
                AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page2.xaml");
                XmlDocument map = new XmlDocument();
                map.Load(Application.GetResourceStream(
                    new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page2.map.xml")).Stream);
                Map(map, _smp1, 0);
            }
            else if (_i == 2)
            {
                AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page3.xaml");
                XmlDocument map = new XmlDocument();
                map.Load(Application.GetResourceStream(
                    new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page3.map.xml")).Stream);
                Map(map, _smp1, 0);
            }
            else if (_i == 3)
            {
                AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page4.xaml");
                XmlDocument map = new XmlDocument();
                map.Load(Application.GetResourceStream(
                    new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page4.map.xml")).Stream);
                Map(map, _smp1, 0);
            }
            else if (_i == 4)
            {
                // The fifth page is added from its template alone, with no map applied.
                AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/"
                    + "Resources/Templates/SSP1/Hmrc.Page5.xaml");
            }

            // Pre-increment: the fifth call raises _i to 5 and returns false, which ends the
            // build. Any further call matches no branch, adds nothing and still returns false.
            return ++_i < ProjectedNumberOfPages;
        }

        #endregion
    }
}
