/*
 * Builds a printable P35 return, made of page 1, as many continuation sheets as the employee list
 * needs, page 2, page 3, then one P14 page for each entry in `_p14s`. The constructor reads the
 * `Employees` list by reflection. It also reads how many employees fit on page 1 and on a
 * continuation sheet from `NumberOfEmployees` constants in the data maps, and from these it works
 * out the sheet count. `AddNextPage` then walks the pages using the counters `_i` (section), `_j`
 * (sheet) and `_k` (P14). Before each `Map` call, it rewrites the `ForEach` index range in the map
 * so that each page shows only its own slice of employees.
 */
using System.Collections;
using System.Globalization;
using System.Xml;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;
using System.IO;
using System;
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    public class P35Document : AsyncronousFixedDocumentBuilder
    {
        private readonly object _p35;
        private readonly object[] _p14s;
        private readonly string _template;
        private readonly int _numberOfEmployeesOnPage1;
        private readonly int _numberOfEmployeesOnContinutationSheet;
        private readonly int _numberOfContinutationSheets;

        public P35Document(object p35, object[] p14s, string template)
            : base(MeasurementUnit.Milimeter)
        {
            _i = 0;
            // -1 means no continuation sheets; it is set to 0 below only when sheets are needed.
            _j = -1;
            _k = 0;

            _p35 = p35;
            _p14s = p14s;
            _template = template;

            var employeesProperty = _p35.GetType().GetProperty("Employees");
            // `_p35` must expose a property named `Employees` whose value implements `IList`.
            var employeeCount = ((IList) employeesProperty.GetValue(_p35, null)).Count;

            _xmlDataMap = new XmlDocument();
            _xmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 1.map.xml", _template))).Stream);
            var constant = (XmlElement) _xmlDataMap.SelectSingleNode("//Constant[@Name='NumberOfEmployees']");
            _numberOfEmployeesOnPage1 = int.Parse(constant.GetAttribute("Value"));

            _csXmlDataMap = new XmlDocument();
            _csXmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Continuation Sheet.map.xml", _template))).Stream);
            constant = (XmlElement) _csXmlDataMap.SelectSingleNode("//Constant[@Name='NumberOfEmployees']");
            _numberOfEmployeesOnContinutationSheet = int.Parse(constant.GetAttribute("Value"));

            // Continuation sheets hold the employees left after page 1. For example, 25 employees,
            // 10 on page 1 and 8 per sheet gives ceil(15 / 8) = 2 sheets.
            _numberOfContinutationSheets = (int) Math.Ceiling((double) (employeeCount - _numberOfEmployeesOnPage1) / (double) _numberOfEmployeesOnContinutationSheet);

            // The 3 is for pages 1, 2 and 3.
            ProjectedNumberOfPages = 3 + _numberOfContinutationSheets + (_p14s != null ? _p14s.Length : 0);

            if (_numberOfContinutationSheets > 0)
            {
                _j = 0;
            }

            // This map is loaded only when there are P14s, and only the P14 branch of
            // `AddNextPage` uses it.
            if (_p14s != null && _p14s.Length > 0)
            {
                _p14XmlDataMap = new XmlDocument();
                _p14XmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P14/{0}.map.xml", _template))).Stream);
            }
        }

        private readonly XmlDocument _xmlDataMap;
        private readonly XmlDocument _csXmlDataMap;
        private readonly XmlDocument _p14XmlDataMap;

        private int _i;
        private int _j;
        private int _k;

        public override bool AddNextPage()
        {
            if (_i == 0)
            {
                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 1.xaml", _template));

                XmlNodeList iterateNodes = _xmlDataMap.SelectNodes("//ForEach[@Enumerable = 'Employees']");

                // Caps page 1 at its capacity, so the employees after that are left for the
                // continuation sheets.
                foreach (XmlElement iterateElement in iterateNodes) iterateElement.SetAttribute("ToIndex", _numberOfEmployeesOnPage1.ToString(CultureInfo.InvariantCulture));

                Map(_xmlDataMap, _p35, 0);
            }
            else if (_i == 1)
            {
                // `_i` stays at 1 while sheets remain, so repeated calls land here until `_j`
                // reaches the sheet count; only then is page 2 added.
                if (_j >= 0 && _j < _numberOfContinutationSheets)
                {
                    AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Continuation Sheet.xaml", _template));

                    XmlNodeList iterateNodes = _csXmlDataMap.SelectNodes("//ForEach[@Enumerable = 'Employees']");

                    foreach (XmlElement iterateElement in iterateNodes)
                    {
                        // Each sheet starts right after the last employee shown so far. With 10 on
                        // page 1 and 8 per sheet, sheet 0 covers 11 to 18 and sheet 1 covers 19 to
                        // 26.
                        iterateElement.SetAttribute("FromIndex", (_numberOfEmployeesOnPage1 + 1 + _j * _numberOfEmployeesOnContinutationSheet).ToString(CultureInfo.InvariantCulture));
                        iterateElement.SetAttribute("ToIndex", (_numberOfEmployeesOnPage1 + 1 + (_j + 1) * _numberOfEmployeesOnContinutationSheet - 1).ToString(CultureInfo.InvariantCulture));
                    }

                    Map(_csXmlDataMap, _p35, 0);

                    _j++;

                    // Returns early so that `_i` is not advanced; the final count below therefore
                    // leaves out the sheets.
                    return true;
                }

                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 2.xaml", _template));
                // Reloading replaces the page 1 map held in `_xmlDataMap`, which is why page 1
                // must already have been built.
                _xmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 2.map.xml", _template))).Stream);
                Map(_xmlDataMap, _p35, 0);
            }
            else if (_i == 2)
            {
                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 3.xaml", _template));
                _xmlDataMap.Load(Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P35/{0}/Page 3.map.xml", _template))).Stream);
                Map(_xmlDataMap, _p35, 0);
            }
            else
            {
                AddPageFromResource(string.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P14/{0}.xaml", _template));
                // `_k` moves through `_p14s` in order, one entry per page after page 3.
                Map(_p14XmlDataMap, _p14s[_k++], 0);
            }

            // Because `_i` counts only non-sheet pages, the limit is 3 plus the number of P14s.
            // With 2 P14s, the call that sets `_i` to 5 returns false.
            return (++_i) < ProjectedNumberOfPages - _numberOfContinutationSheets;
        }
    }
}
