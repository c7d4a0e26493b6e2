/*
 * Wraps another WPF paginator and draws handbook headers and footers onto each page it returns.
 * Document-wide placeholders (total pages, date, time, employer names) are resolved once in the
 * constructor. GetPage then adds the page number, applies the cover-page and odd/even rules, and
 * adds a DrawingVisual to the inner page's visual. Every other member delegates to the wrapped
 * paginator.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    public class HandbookDocumentPaginator : DocumentPaginator
    {
        private readonly DocumentPaginator _documentPaginator;

        private readonly Handbook _handbook;

        private readonly string _header;

        private readonly string _footer;

        public HandbookDocumentPaginator(DocumentPaginator documentPaginator, Handbook handbook, Employer employer)
        {
            _documentPaginator = documentPaginator;
            _handbook = handbook;
            // The paginator is forced to lay out every page only when a template needs the total,
            // since PageCount may otherwise be partial.
            if (_handbook.Header != null && _handbook.Header.IndexOf("[number of pages]") > -1 || _handbook.Footer != null && _handbook.Footer.IndexOf("[number of pages]") > -1)
            {
                _documentPaginator.ComputePageCount();
            }
            var now = DateTime.Now;
            // The total is StartPageNumber - 1 + PageCount, so starting at 1 with 8 pages shows 8.
            // Date and time are taken once for all pages.
            _header = !string.IsNullOrEmpty(_handbook.Header) ? _handbook.Header.Replace("[number of pages]", (_handbook.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            // If a substitution empties the text, the remaining steps yield null and no header is
            // drawn.
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[registered-name]", employer.Name) : null;
            // An empty or null trade name is replaced by the registered name.
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;

            // The footer uses the same substitution order as the header.
            _footer = !string.IsNullOrEmpty(_handbook.Footer) ? _handbook.Footer.Replace("[number of pages]", (_handbook.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[registered-name]", employer.Name) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            var original = _documentPaginator.GetPage(pageNumber);
            // The page's visual must be a ContainerVisual, or the cast throws.
            var visual = (ContainerVisual)original.Visual;
            if (!string.IsNullOrEmpty(_header))
            {
                // Only index 0 can be the cover. When a cover is included, the header shows there
                // only if IsHeaderOnCoverPage is set. The cover still counts toward [page] and
                // toward the odd/even test.
                if (pageNumber != 0 || !_handbook.IsCoverPageIncluded || _handbook.IsHeaderOnCoverPage)
                {
                    // Parity follows the zero-based index: EvenPages draws on indices 1, 3, 5
                    // (printed pages 2, 4, 6) and OddPages on 0, 2, 4, regardless of
                    // StartPageNumber.
                    if (_handbook.HeaderVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_handbook.HeaderVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_handbook.HeaderVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                    {
                        var drawingVisual = new DrawingVisual();
                        using (var drawingContext = drawingVisual.RenderOpen())
                        {
                            // The page label is StartPageNumber + index. Font style, weight and
                            // stretch names are resolved by reflection on FontStyles, FontWeights
                            // and FontStretches; an unknown name makes GetProperty return null and
                            // the call throw. The size is 90% of the body font.
                            var formattedText = new FormattedText(
                                _header.Replace("[page]", (_handbook.StartPageNumber + pageNumber).ToString()),
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(new FontFamily(_handbook.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_handbook.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_handbook.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_handbook.BodyFontStretch).GetValue(null, null)),
                                _handbook.BodyFontSize * 0.9,
                                Brushes.Black);
                            // The text is vertically centred in the top margin and shifted 5 units
                            // down; ContentBox.Top 72 and Extent 10 give 36 - 5 + 5 = 36.
                            var point = new Point(0, original.ContentBox.Top / 2 - formattedText.Extent / 2 + 5);
                            // If the alignment is none of the three below, X stays 0.
                            if (_handbook.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Left)
                            {
                                point.X = original.ContentBox.Left;
                            }
                            else if (_handbook.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Center)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                            }
                            else if (_handbook.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Right)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                            }

                            drawingContext.DrawText(formattedText, point);
                        }

                        // Appended after the existing children, so it draws over the page content.
                        visual.Children.Add(drawingVisual);
                    }
                }
            }
            if (!string.IsNullOrEmpty(_footer))
            {
                // The cover-page exception mirrors the header's, using IsFooterOnCoverPage.
                if (pageNumber != 0 || !_handbook.IsCoverPageIncluded || _handbook.IsFooterOnCoverPage)
                {
                    if (_handbook.FooterVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_handbook.FooterVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_handbook.FooterVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                    {
                        var drawingVisual = new DrawingVisual();
                        using (var drawingContext = drawingVisual.RenderOpen())
                        {
                            var formattedText = new FormattedText(
                                _footer.Replace("[page]", (_handbook.StartPageNumber + pageNumber).ToString()),
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(new FontFamily(_handbook.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_handbook.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_handbook.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_handbook.BodyFontStretch).GetValue(null, null)),
                                _handbook.BodyFontSize * 0.9,
                                Brushes.Black);
                            // Centres the text in the bottom margin, 5 units up: bleed height 1000
                            // and ContentBox.Bottom 928 give 1000 - 36 - 5 - 5 = 954 with Extent
                            // 10.
                            var point = new Point(0, original.BleedBox.Height - (original.BleedBox.Height - original.ContentBox.Bottom) / 2 - formattedText.Extent / 2 - 5);
                            if (_handbook.FooterHorizontalAlignmentId == HorizontalAlignmentId.Left)
                            {
                                point.X = original.ContentBox.Left;
                            }
                            else if (_handbook.FooterHorizontalAlignmentId == HorizontalAlignmentId.Center)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                            }
                            else if (_handbook.FooterHorizontalAlignmentId == HorizontalAlignmentId.Right)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                            }

                            drawingContext.DrawText(formattedText, point);
                        }

                        visual.Children.Add(drawingVisual);
                    }
                }
            }

            // The same page object comes back, now holding the extra visuals.
            return original;
        }

        public override bool IsPageCountValid => _documentPaginator.IsPageCountValid;

        public override int PageCount => _documentPaginator.PageCount;

        /// <summary>
        /// A size change is forwarded to the inner paginator; the total already baked into the
        /// header and footer text stays as computed in the constructor.
        /// </summary>
        public override Size PageSize
        {
            get
            {
                return _documentPaginator.PageSize;
            }
            set
            {
                _documentPaginator.PageSize = value;
            }
        }

        public override IDocumentPaginatorSource Source => _documentPaginator.Source;
    }
}
