/*
 * Lays out employee name-and-address labels as a grid on fixed-size pages, with all measurements
 * in millimetres. The constructor works out the page count and pushes the text and border styling
 * used by every later label. Each AddNextPage call fills one page, continuing through the employee
 * list from where the previous page ended, and advances the page counter _p; its result says
 * whether another page remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    public class LabelsDocument : AsyncronousFixedDocumentBuilder
    {
        /// <summary>
        /// A list copy of the input, so labels can be read by index and the input is enumerated
        /// only once.
        /// </summary>
        private readonly List<Employee> _employees;

        private readonly LabelsPageSetup _pageSetup;

        private readonly bool _includeBorders;

        private readonly int _employeesPerPage;

        private int _p;

        public LabelsDocument(IEnumerable<Employee> employees, LabelsPageSetup pageSetup, bool includeBorders)
            : base(MeasurementUnit.Millimetre)
        {
            _employees = employees.ToList();
            _pageSetup = pageSetup;
            _includeBorders = includeBorders;

            // For example, 3 columns and 8 rows give 24 labels per page.
            _employeesPerPage = _pageSetup.NumberOfRows*_pageSetup.NumberOfColumns;

            // With 24 labels per page, 25 employees give ceil(25/24) = 2 pages, and no employees
            // give 0.
            ProjectedNumberOfPages = (int) Math.Ceiling(_employees.Count/(double) _employeesPerPage);

            // Text is inset by a tenth of the column width on each side, for example 6 mm either
            // side of a 60 mm label.
            PushTextPadding(new Thickness(_pageSetup.ColumnWidth*0.1, 0, _pageSetup.ColumnWidth*0.1, 0));

            PushTextVerticalAlignment(VerticalAlignment.Center);
            PushFontFamily(new FontFamily(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/"), "./#Swis721 Md BT"));

            // The font size steps up with label width, for example a 50 mm column takes the "< 60"
            // branch and gets size 12.
            if(_pageSetup.ColumnWidth < 10)
                PushFontSize(2);
            else if(_pageSetup.ColumnWidth < 15)
                PushFontSize(4);
            else if(_pageSetup.ColumnWidth < 20)
                PushFontSize(6);
            else if(_pageSetup.ColumnWidth < 30)
                PushFontSize(8);
            else if(_pageSetup.ColumnWidth < 45)
                PushFontSize(10);
            else if(_pageSetup.ColumnWidth < 60)
                PushFontSize(12);
            else if(_pageSetup.ColumnWidth < 90)
                PushFontSize(14);
            else
                PushFontSize(16);

            if(_includeBorders)
            {
                PushBorderBrush(new SolidColorBrush(Color.FromRgb(225, 225, 225)));
                PushBorderThickness(new Thickness(1));
            }
        }


        /// <summary>
        /// Returns true while pages remain.
        /// </summary>
        public override bool AddNextPage()
        {
            AddPage(new Size(ConvertToPixels(_pageSetup.PaperWidth, MeasurementUnit.Millimetre), ConvertToPixels(_pageSetup.PaperHeight, MeasurementUnit.Millimetre)));

            // Counts the labels placed so far on this page, so it is the offset from the first
            // employee of the page.
            int deleted = 0;
            for(int i = 0; i < _pageSetup.NumberOfRows; i++)
                for(int j = 0; j < _pageSetup.NumberOfColumns; j++)
                {
                    // On page index 1 with 24 labels per page, the fifth label is employee 24 + 4
                    // = 28.
                    int employeeOrdinal = _p*_employeesPerPage + deleted;
                    // Only the inner loop is left here, but every later row hits the same check at
                    // once, so the rest of the page stays empty.
                    if(employeeOrdinal >= _employees.Count)
                        break;

                    Employee employee = _employees[employeeOrdinal];

                    // With LeftMargin 5, ColumnWidth 60 and ColumnSpacing 3, column j = 2 starts
                    // at 5 + 120 + 6 = 131 mm.
                    var topLeft = new Point(_pageSetup.LeftMargin + j * _pageSetup.ColumnWidth + j * _pageSetup.ColumnSpacing, _pageSetup.TopMargin + i * _pageSetup.RowHeight + i * _pageSetup.RowSpacing);
                    var size = new Size(_pageSetup.ColumnWidth, _pageSetup.RowHeight);

                    if(_includeBorders)
                        AddBorder(topLeft, size);

                    AddText(employee.FullName + Environment.NewLine + employee.FullAddress, new Point(topLeft.X, topLeft.Y), new Size(size.Width, size.Height));

                    deleted++;
                }
			// Increments first, so a one-page document returns false after its first page.
			return ++_p < ProjectedNumberOfPages;
        }
    }
}
