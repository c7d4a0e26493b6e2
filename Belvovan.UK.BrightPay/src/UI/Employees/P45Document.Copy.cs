/*
 * Builds a printable set of P45 pages, one page for each selected part of each record in the
 * array. Pages run record by record, and within a record the parts follow the order 1, 1A, 2, 3,
 * skipping any part that was not selected. Each AddNextPage call adds one page from the XAML
 * template for that part in the chosen template folder. It then loads the matching map XML from
 * the same folder and passes it to Map with the current record. _i counts the pages added so far
 * and picks both the record and the part.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class P45Document : AsyncronousFixedDocumentBuilder
    {
        private readonly Dictionary<string, object>[] _p45s;
        private readonly string _template;
        /// <summary>
        /// Only the selected parts, kept in the fixed order 1, 1A, 2, 3. This list decides how many
        /// pages each record gets and what order they come in.
        /// </summary>
        private readonly List<P45Part> _parts;
        private int _i;

        private enum P45Part
        {
            _1,
            _1A,
            _2,
            _3
        }

        public P45Document(Dictionary<string, object>[] p45s, string template, bool isPart1Included,
            bool isPart1AIncluded, bool isPart2Included, bool isPart3Included) : base(MeasurementUnit.Millimeter)
        {
            _p45s = p45s;
            _template = template;
            _parts = new List<P45Part>();

            if (isPart1Included)
                _parts.Add(P45Part._1);
            if (isPart1AIncluded)
                _parts.Add(P45Part._1A);
            if (isPart2Included)
                _parts.Add(P45Part._2);
            if (isPart3Included)
                _parts.Add(P45Part._3);

            // For example, 3 records with Parts 1 and 3 selected give 3 × 2 = 6 pages.
            ProjectedNumberOfPages = _p45s.Length*_parts.Count;
        }

        public override bool AddNextPage()
        {
            // With no parts selected there is nothing to print, so no page is added and false is
            // returned.
            if (_parts.Count == 0)
                return false;

            // Maps the page counter to a record and a part. With Parts 1 and 3 selected and _i =
            // 3, the record is floor(3 / 2) = 1 (the second record) and the part is 3 % 2 = 1
            // (Part 3).
            var p45 = _p45s[(int) Math.Floor((decimal) _i/_parts.Count)];
            var part = _parts[_i%_parts.Count];

            // Filled from the part's .map.xml resource, which sits next to its .xaml template.
            var xmlDocument = new XmlDocument();
            if (part == P45Part._1)
            {
                AddPageFromResource(
                    @"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template +
                    "/Part 1.xaml");

                xmlDocument.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" +
                            _template + "/Part 1.map.xml")).Stream);
            }
            else if (part == P45Part._1A)
            {
                AddPageFromResource(
                    @"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template +
                    "/Part 1A.xaml");

                xmlDocument.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" +
                            _template + "/Part 1A.map.xml")).Stream);
            }
            else if (part == P45Part._2)
            {
                AddPageFromResource(
                    @"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template +
                    "/Part 2.xaml");

                xmlDocument.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" +
                            _template + "/Part 2.map.xml")).Stream);
            }
            else if (part == P45Part._3)
            {
                AddPageFromResource(
                    @"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" + _template +
                    "/Part 3.xaml");

                xmlDocument.Load(
                    Application.GetResourceStream(
                        new Uri(
                            "pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/" +
                            _template + "/Part 3.map.xml")).Stream);
            }

            Map(xmlDocument, p45);

            // Increments first, so after the last page _i equals ProjectedNumberOfPages and the
            // method reports that no pages remain.
            return ++_i < ProjectedNumberOfPages;
        }
    }
}
