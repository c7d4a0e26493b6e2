/*
 * Builds a one-page fixed document, measured in millimetres, for part 3 of a P45. It loads a XAML
 * page layout and an XML map from the chosen template folder, then maps the supplied data object
 * onto the page. On pre-printed stationery, the loaded layout's elements are cleared first, so the
 * page keeps only what the mapping places on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class P45Part3Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object _p45Part3;
        private readonly string _template;
        private readonly bool _isOnPrePrintedStationery;

        /// <summary>
        /// Initialises a new instance of the <see cref="P45Part3Document" /> class.
        /// </summary>
        /// <param name="p45Part3">The P45Part3 instance.</param>
        /// <param name="template">The template.</param>
        /// <param name="isOnPrePrintedStationery">if set to <c>true</c> [is on pre printed stationery].</param>
        public P45Part3Document(object p45Part3, string template, bool isOnPrePrintedStationery = false)
            : base(MeasurementUnit.Millimeter)
        {
            _p45Part3 = p45Part3;
            _template = template;
            _isOnPrePrintedStationery = isOnPrePrintedStationery;

            ProjectedNumberOfPages = 1;
        }

        public override bool AddNextPage()
        {
            // _template names a folder under Resources/Templates/P45, and that folder must hold
            // both "Part 3.xaml" and the matching "Part 3.Standalone.map.xml" loaded below.
            AddPageFromResource("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template + "/Part 3.xaml");

            if (_isOnPrePrintedStationery)
            {
                // This clearing runs before Map, so whatever Map places on the page afterwards is
                // kept.
                CurrentPage.Children.Clear();
            }

            var mapDocument = new XmlDocument();
            mapDocument.Load(
                Application.GetResourceStream(
                    new Uri("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template + "/Part 3.Standalone.map.xml"))
                    .Stream);

            Map(mapDocument, _p45Part3);
            // The return value is always false.
            return false;
        }
    }
}
