#region Imported Libraries

using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

#endregion

namespace Belvovan.UK.BrightPay.UI.Employees;

/// <summary>
///     Represents a P45 document builder that processes and formats P45 data for printing or display.
/// </summary>
/// <remarks>
///     The P45Document class extends AsyncronousFixedDocumentBuilder to support asynchronous document construction from P45
///     form data. It manages the inclusion of individual P45 parts (Part 1, 1A, 2, and 3) and maps XML data to the
///     appropriate form layout using templates. All document parts are loaded from application resources, and the class
///     ensures only the specified parts are included in the final document. The class is not thread-safe; use separate
///     instances for concurrent document generation.
/// </remarks>
public class P45Document : AsyncronousFixedDocumentBuilder
{
    private readonly Dictionary<string, object>[] _p45s;

    private readonly string _template;

    private readonly List<P45Part> _parts;

    /// <summary>
    /// Index of the next page to build; it rises by one for each page added.
    /// </summary>
    private int _i;

    public P45Document(
        Dictionary<string, object>[] p45s,
        string template,
        bool isPart1Included,
        bool isPart1AIncluded,
        bool isPart2Included,
        bool isPart3Included)
        : base(MeasurementUnit.Millimeter)
    {
        _p45s = p45s;
        _template = template;

        // Parts are added in the fixed order 1, 1A, 2, 3 regardless of argument order, and this
        // order sets the page order for each employee.
        _parts = new List<P45Part>();
        if (isPart1Included)
        {
            _parts.Add(P45Part._1);
        }

        if (isPart1AIncluded)
        {
            _parts.Add(P45Part._1A);
        }

        if (isPart2Included)
        {
            _parts.Add(P45Part._2);
        }

        if (isPart3Included)
        {
            _parts.Add(P45Part._3);
        }

        // Zero when no parts are chosen or the array is empty; with no parts, AddNextPage adds
        // nothing and returns false at once.
        ProjectedNumberOfPages = _p45s.Length*_parts.Count;
    }

    /// <summary>
    /// Adds the next P45 page to the document based on the current employee and P45 part index.
    /// </summary>
    /// <remarks>
    /// This method determines which employee and P45 part to use for the next page, loads the corresponding
    /// template and mapping data from application resources, and adds the page to the document. The method should
    /// be called repeatedly to build a complete document. The caller should continue calling AddNextPage while
    /// the return value is true to ensure all required pages are added.
    /// </remarks>
    /// <returns>
    /// true if the next page was added and more pages remain to be added; otherwise, false.
    /// </returns>
    /// <exception cref="System.IndexOutOfRangeException">
    /// Thrown if the internal index exceeds the bounds of the available P45 records, indicating that no further pages can
    /// be added.
    /// </exception>
    public override bool AddNextPage()
    {
        // Guards the modulo and the division below, which would otherwise divide by zero when no
        // part was chosen.
        if (_parts.Count == 0)
        {
            return false;
        }

        // Pages run employee-major: with 3 parts, page index 7 gives employee 7/3 = 2 (the third)
        // and part 7%3 = 1 (the second chosen part), so every chosen part of one employee is
        // printed before the next employee starts.
        var p45 = _p45s[(int)Math.Floor((decimal)_i/_parts.Count)];

        var part = _parts[_i%_parts.Count];

        // Each page gets its own mapping, loaded from the "<part>.map.xml" file that sits beside
        // the page's layout in the same template folder.
        var mapping = new XmlDocument();

        if (part == P45Part._1)
        {
            AddPageFromResource(
                $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 1.xaml");
            mapping.Load(
                Application.GetResourceStream(
                    new Uri(
                        $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 1.map.xml"))!.Stream);
        }
        else if (part == P45Part._1A)
        {
            AddPageFromResource(
                $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 1A.xaml");
            mapping.Load(
                Application.GetResourceStream(
                    new Uri(
                        $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 1A.map.xml"))!.Stream);
        }
        else if (part == P45Part._2)
        {
            AddPageFromResource(
                $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 2.xaml");
            mapping.Load(
                Application.GetResourceStream(
                    new Uri(
                        $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 2.map.xml"))!.Stream);
        }
        else if (part == P45Part._3)
        {
            AddPageFromResource(
                $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 3.xaml");
            mapping.Load(
                Application.GetResourceStream(
                    new Uri(
                        $"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P45/{_template}/Part 3.map.xml"))!.Stream);
        }

        // Fills the page just added with this employee's values as directed by the mapping.
        Map(mapping, p45, 0);

        // Returns false once the counter reaches employees × parts, so with 2 employees and 4
        // parts the eighth call adds the last page and reports that no more remain.
        return ++_i < ProjectedNumberOfPages;
    }

    private enum P45Part
    {
        _1,

        _1A,

        _2,

        _3
    }
}
