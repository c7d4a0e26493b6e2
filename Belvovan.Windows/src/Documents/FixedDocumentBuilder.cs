using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Belvovan.Utilities;

namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// Builds a fixed document page by page: blank pages or pages loaded from XAML resources,
    /// text and borders placed at positions given in the builder's unit, and data mapped onto the
    /// named elements of a page. Page sizes are in pixels (96 to the inch); positions, sizes and
    /// text padding are in the builder's unit; font sizes and border thicknesses are in pixels.
    /// Text and borders take their look from the values last pushed (Push...) and not yet popped.
    /// </summary>
    public class FixedDocumentBuilder
    {
        private readonly MeasurementUnit _unit;

        private readonly Stack<FontFamily> _fontFamilies = new Stack<FontFamily>();
        private readonly Stack<double> _fontSizes = new Stack<double>();
        private readonly Stack<FontWeight> _fontWeights = new Stack<FontWeight>();
        private readonly Stack<FontStyle> _fontStyles = new Stack<FontStyle>();
        private readonly Stack<TextAlignment> _textAlignments = new Stack<TextAlignment>();
        private readonly Stack<Thickness> _textPaddings = new Stack<Thickness>();
        private readonly Stack<VerticalAlignment> _textVerticalAlignments = new Stack<VerticalAlignment>();
        private readonly Stack<Brush> _borderBrushes = new Stack<Brush>();
        private readonly Stack<Thickness> _borderThicknesses = new Stack<Thickness>();
        private readonly Stack<Brush> _borderBackgrounds = new Stack<Brush>();

        public FixedDocument FixedDocument { get; private set; }

        /// <summary>
        /// The page text, borders and mapped data go to; the page last added unless set.
        /// </summary>
        public FixedPage CurrentPage { get; set; }

        /// <summary>
        /// The height, in the builder's unit, of the text or border last added.
        /// </summary>
        public double PreviousChildHeight { get; private set; }

        public FixedDocumentBuilder() : this(MeasurementUnit.Pixel)
        {
        }

        public FixedDocumentBuilder(MeasurementUnit unit)
        {
            _unit = unit;
            FixedDocument = new FixedDocument();
        }

        /// <summary>
        /// Starts with the given number of blank pages of the given size, in pixels.
        /// </summary>
        public FixedDocumentBuilder(Size pageSize, int numberOfPages) : this(MeasurementUnit.Pixel)
        {
            for (int i = 0; i < numberOfPages; i++)
                AddPage(pageSize);
        }

        public double ConvertToPixels(double value, MeasurementUnit unit)
        {
            return MeasurementUnitUtilities.ConvertToPixels(value, 96, unit);
        }

        public FixedPage AddPage(Size size)
        {
            return AddPage(new FixedPage { Width = size.Width, Height = size.Height });
        }

        /// <summary>
        /// Adds a page read from a loose XAML resource (a FixedPage), e.g.
        /// "pack://application:,,,/Assembly;component/Resources/Templates/P60/2025.xaml".
        /// </summary>
        public FixedPage AddPageFromResource(string uri)
        {
            using (Stream stream = Application.GetResourceStream(new Uri(uri)).Stream)
                return AddPage((FixedPage)XamlReader.Load(stream));
        }

        public FixedPage GetPage(int index)
        {
            return FixedDocument.Pages[index].Child;
        }

        private FixedPage AddPage(FixedPage page)
        {
            var pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(page);
            FixedDocument.Pages.Add(pageContent);
            CurrentPage = page;
            return page;
        }

        /// <summary>
        /// Clears every page, so the visuals they hold can be released once the document is
        /// written.
        /// </summary>
        public void RemoveAllChildren()
        {
            foreach (PageContent pageContent in FixedDocument.Pages)
                pageContent.Child?.Children.Clear();
        }

        public void PushFontFamily(FontFamily fontFamily) => _fontFamilies.Push(fontFamily);
        public void PopFontFamily() => _fontFamilies.Pop();
        public void PushFontSize(double fontSize) => _fontSizes.Push(fontSize);
        public void PopFontSize() => _fontSizes.Pop();
        public void PushFontWeight(FontWeight fontWeight) => _fontWeights.Push(fontWeight);
        public void PopFontWeight() => _fontWeights.Pop();
        public void PushFontStyle(FontStyle fontStyle) => _fontStyles.Push(fontStyle);
        public void PopFontStyle() => _fontStyles.Pop();
        public void PushTextAlignment(TextAlignment textAlignment) => _textAlignments.Push(textAlignment);
        public void PopTextAlignment() => _textAlignments.Pop();
        public void PushTextPadding(Thickness padding) => _textPaddings.Push(padding);
        public void PopTextPadding() => _textPaddings.Pop();
        public void PushTextVerticalAlignment(VerticalAlignment verticalAlignment) => _textVerticalAlignments.Push(verticalAlignment);
        public void PopTextVerticalAlignment() => _textVerticalAlignments.Pop();
        public void PushBorderBrush(Brush brush) => _borderBrushes.Push(brush);
        public void PopBorderBrush() => _borderBrushes.Pop();
        public void PushBorderThickness(Thickness thickness) => _borderThicknesses.Push(thickness);
        public void PopBorderThickness() => _borderThicknesses.Pop();
        public void PushBorderBackground(Brush brush) => _borderBackgrounds.Push(brush);
        public void PopBorderBackground() => _borderBackgrounds.Pop();

        /// <summary>
        /// Places wrapped text in the box at the location; a NaN height lets the text take the
        /// height it needs.
        /// </summary>
        public void AddText(string text, Point location, Size size)
        {
            AddText(new Inline[] { new Run(text ?? string.Empty) }, location, size);
        }

        public void AddText(IEnumerable<Inline> inlines, Point location, Size size)
        {
            var textBlock = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = _textAlignments.Count > 0 ? _textAlignments.Peek() : TextAlignment.Left,
                VerticalAlignment = _textVerticalAlignments.Count > 0 ? _textVerticalAlignments.Peek() : VerticalAlignment.Top,
                FontWeight = _fontWeights.Count > 0 ? _fontWeights.Peek() : FontWeights.Normal,
                FontStyle = _fontStyles.Count > 0 ? _fontStyles.Peek() : FontStyles.Normal
            };
            if (_fontFamilies.Count > 0) textBlock.FontFamily = _fontFamilies.Peek();
            if (_fontSizes.Count > 0) textBlock.FontSize = _fontSizes.Peek();
            textBlock.Inlines.AddRange(inlines.ToList());

            Thickness padding = _textPaddings.Count > 0 ? _textPaddings.Peek() : new Thickness(0);
            var container = new Border
            {
                Padding = new Thickness(ToPixels(padding.Left), ToPixels(padding.Top), ToPixels(padding.Right), ToPixels(padding.Bottom)),
                Child = textBlock
            };
            Place(container, location, size);
        }

        public void AddBorder(Point location, Size size)
        {
            var border = new Border
            {
                BorderBrush = _borderBrushes.Count > 0 ? _borderBrushes.Peek() : Brushes.Black,
                BorderThickness = _borderThicknesses.Count > 0 ? _borderThicknesses.Peek() : new Thickness(1),
                Background = _borderBackgrounds.Count > 0 ? _borderBackgrounds.Peek() : null
            };
            Place(border, location, size);
        }

        private void Place(FrameworkElement element, Point location, Size size)
        {
            element.Width = ToPixels(size.Width);
            element.Height = double.IsNaN(size.Height) ? double.NaN : ToPixels(size.Height);
            FixedPage.SetLeft(element, ToPixels(location.X));
            FixedPage.SetTop(element, ToPixels(location.Y));
            CurrentPage.Children.Add(element);
            element.Measure(new Size(element.Width, double.PositiveInfinity));
            PreviousChildHeight = MeasurementUnitUtilities.ConvertFromPixels(double.IsNaN(element.Height) ? element.DesiredSize.Height : element.Height, 96, _unit);
        }

        private double ToPixels(double value)
        {
            return double.IsNaN(value) ? value : MeasurementUnitUtilities.ConvertToPixels(value, 96, _unit);
        }

        /// <summary>
        /// Fills the named elements of the current page from the data (a dictionary or an object,
        /// read by dotted paths). The map lists:
        /// &lt;Text Name="EmployeeName" Path="Employee.Name" Format="N2"/&gt; sets a TextBlock's
        /// text (or a CheckBox's tick for a bool);
        /// &lt;Image Name="Logo" Source="C:\logo.png"/&gt; (or Path=) sets an Image from a file;
        /// &lt;ForEach Enumerable="Employees" FromIndex="1" ToIndex="10"&gt; maps its children once
        /// for each item from FromIndex to ToIndex (1-based, inclusive), with "{Index}" in their
        /// names replaced by the row number on the page (1 for the first row, plus rowOffset);
        /// &lt;Constant Name="" Value=""/&gt; is for the caller to read and maps nothing.
        /// </summary>
        public void Map(XmlDocument map, object data, int rowOffset = 0)
        {
            Map(map.DocumentElement, data, null, rowOffset);
        }

        private void Map(XmlElement parent, object data, string index, int rowOffset)
        {
            foreach (XmlElement element in parent.ChildNodes.OfType<XmlElement>())
            {
                string name = element.GetAttribute("Name");
                if (index != null) name = name.Replace("{Index}", index);
                switch (element.Name)
                {
                    case "Text":
                        object value = GetValue(data, element.GetAttribute("Path"));
                        string format = element.GetAttribute("Format");
                        object target = CurrentPage.FindName(name) ?? LogicalTreeHelper.FindLogicalNode(CurrentPage, name);
                        if (target is CheckBox checkBox)
                            checkBox.IsChecked = value as bool?;
                        else if (target is TextBlock textBlock)
                            textBlock.Text = value is IFormattable formattable && format.Length > 0 ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
                        break;
                    case "Image":
                        string source = element.HasAttribute("Path") ? Convert.ToString(GetValue(data, element.GetAttribute("Path"))) : element.GetAttribute("Source");
                        if ((CurrentPage.FindName(name) ?? LogicalTreeHelper.FindLogicalNode(CurrentPage, name)) is Image image && File.Exists(source))
                            image.Source = new BitmapImage(new Uri(Path.GetFullPath(source)));
                        break;
                    case "ForEach":
                        var items = (GetValue(data, element.GetAttribute("Enumerable")) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                        int fromIndex = element.HasAttribute("FromIndex") ? int.Parse(element.GetAttribute("FromIndex"), CultureInfo.InvariantCulture) : 1;
                        int toIndex = element.HasAttribute("ToIndex") ? int.Parse(element.GetAttribute("ToIndex"), CultureInfo.InvariantCulture) : items.Count;
                        for (int i = fromIndex; i <= Math.Min(toIndex, items.Count); i++)
                            Map(element, items[i - 1], (i - fromIndex + 1 + rowOffset).ToString(CultureInfo.InvariantCulture), rowOffset);
                        break;
                }
            }
        }

        private static object GetValue(object data, string path)
        {
            foreach (string part in (path ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (data == null)
                    return null;
                if (data is IDictionary<string, object> dictionary)
                    data = dictionary.TryGetValue(part, out object value) ? value : null;
                else
                    data = data.GetType().GetProperty(part)?.GetValue(data, null);
            }
            return data;
        }
    }
}
