/*
 * Decorates the pages of another WPF paginator with privacy-policy headers and footers, and is
 * visible only within this assembly. The constructor settles the text that is the same on every
 * page (total pages, date, time, employer names). GetPage fills in the page number, skips the
 * cover page unless told otherwise, applies the odd/even rule and adds a DrawingVisual to the page
 * it received. All sizing and counting members defer to the wrapped paginator.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    internal class PrivacyPolicyDocumentPaginator : DocumentPaginator
    {
        private readonly DocumentPaginator _documentPaginator;

        private readonly PrivacyPolicy _privacyPolicy;

        private readonly string _header;

        private readonly string _footer;

        public PrivacyPolicyDocumentPaginator(DocumentPaginator documentPaginator, PrivacyPolicy privacyPolicy, Employer employer)
        {
            _documentPaginator = documentPaginator;
            _privacyPolicy = privacyPolicy;
            // The full page count is computed only if a header or footer template contains the
            // total-pages token.
            if (_privacyPolicy.Header != null && _privacyPolicy.Header.IndexOf("[number of pages]") > -1 || _privacyPolicy.Footer != null && _privacyPolicy.Footer.IndexOf("[number of pages]") > -1)
            {
                _documentPaginator.ComputePageCount();
            }
            var now = DateTime.Now;
            // The total is shifted by the starting page number: StartPageNumber 5 with 4 pages
            // gives 8. One timestamp serves every page.
            _header = !string.IsNullOrEmpty(_privacyPolicy.Header) ? _privacyPolicy.Header.Replace("[number of pages]", (_privacyPolicy.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            // Once the text is empty, each later step produces null, which GetPage treats as "no
            // header".
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[registered-name]", employer.Name) : null;
            // The trade name is used when present; otherwise the registered name stands in.
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;

            // The footer is resolved in the same order as the header.
            _footer = !string.IsNullOrEmpty(_privacyPolicy.Footer) ? _privacyPolicy.Footer.Replace("[number of pages]", (_privacyPolicy.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[registered-name]", employer.Name) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            var original = _documentPaginator.GetPage(pageNumber);
            // This cast needs the inner page's visual to be a ContainerVisual.
            var visual = (ContainerVisual)original.Visual;
            if (!string.IsNullOrEmpty(_header))
            {
                // The first page (index 0) counts as the cover when IsCoverPageIncluded is set,
                // and then gets a header only if IsHeaderOnCoverPage is true; numbering and parity
                // still count it.
                if (pageNumber != 0 || !_privacyPolicy.IsCoverPageIncluded || _privacyPolicy.IsHeaderOnCoverPage)
                {
                    // EvenPages tests for an odd zero-based index and OddPages for an even one,
                    // because index 0 is printed page 1; StartPageNumber plays no part.
                    if (_privacyPolicy.HeaderVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_privacyPolicy.HeaderVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_privacyPolicy.HeaderVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                    {
                        var drawingVisual = new DrawingVisual();
                        using (var drawingContext = drawingVisual.RenderOpen())
                        {
                            // The page label is StartPageNumber + index. Typeface parts are read
                            // by name from the static properties of FontStyles, FontWeights and
                            // FontStretches; a name with no matching property leads to a null
                            // dereference here. The font size is scaled to 0.9 of the body size.
                            var formattedText = new FormattedText(
                                _header.Replace("[page]", (_privacyPolicy.StartPageNumber + pageNumber).ToString()),
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(new FontFamily(_privacyPolicy.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_privacyPolicy.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_privacyPolicy.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_privacyPolicy.BodyFontStretch).GetValue(null, null)),
                                _privacyPolicy.BodyFontSize * 0.9,
                                Brushes.Black);
                            // Half the top margin, minus half the text extent, plus 5:
                            // ContentBox.Top 80 and Extent 14 give 40 - 7 + 5 = 38.
                            var point = new Point(0, original.ContentBox.Top / 2 - formattedText.Extent / 2 + 5);
                            // Any alignment other than Left, Center or Right leaves the text at X
                            // = 0.
                            if (_privacyPolicy.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Left)
                            {
                                point.X = original.ContentBox.Left;
                            }
                            else if (_privacyPolicy.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Center)
                            {
                                // Centres by subtracting half the measured width from the content
                                // box's midpoint.
                                point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                            }
                            else if (_privacyPolicy.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Right)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                            }

                            drawingContext.DrawText(formattedText, point);
                        }

                        // Appended as the last child, so it draws above the body content.
                        visual.Children.Add(drawingVisual);
                    }
                }
            }
            if (!string.IsNullOrEmpty(_footer))
            {
                // The footer skips the cover page in the same way, unless IsFooterOnCoverPage is
                // set.
                if (pageNumber != 0 || !_privacyPolicy.IsCoverPageIncluded || _privacyPolicy.IsFooterOnCoverPage)
                {
                    if (_privacyPolicy.FooterVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_privacyPolicy.FooterVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_privacyPolicy.FooterVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                    {
                        var drawingVisual = new DrawingVisual();
                        using (var drawingContext = drawingVisual.RenderOpen())
                        {
                            var formattedText = new FormattedText(
                                _footer.Replace("[page]", (_privacyPolicy.StartPageNumber + pageNumber).ToString()),
                                CultureInfo.CurrentCulture,
                                FlowDirection.LeftToRight,
                                new Typeface(new FontFamily(_privacyPolicy.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_privacyPolicy.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_privacyPolicy.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_privacyPolicy.BodyFontStretch).GetValue(null, null)),
                                _privacyPolicy.BodyFontSize * 0.9,
                                Brushes.Black);
                            // Y sits at the middle of the bottom margin less half the extent and 5
                            // more: bleed 1100, ContentBox.Bottom 1000 and Extent 20 give 1100 -
                            // 50 - 10 - 5 = 1035.
                            var point = new Point(0, original.BleedBox.Height - (original.BleedBox.Height - original.ContentBox.Bottom) / 2 - formattedText.Extent / 2 - 5);
                            if (_privacyPolicy.FooterHorizontalAlignmentId == HorizontalAlignmentId.Left)
                            {
                                point.X = original.ContentBox.Left;
                            }
                            else if (_privacyPolicy.FooterHorizontalAlignmentId == HorizontalAlignmentId.Center)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                            }
                            else if (_privacyPolicy.FooterHorizontalAlignmentId == HorizontalAlignmentId.Right)
                            {
                                point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                            }

                            drawingContext.DrawText(formattedText, point);
                        }

                        visual.Children.Add(drawingVisual);
                    }
                }
            }

            // Returns the inner page itself, with the header and footer visuals added.
            return original;
        }

        public override bool IsPageCountValid => _documentPaginator.IsPageCountValid;

        public override int PageCount => _documentPaginator.PageCount;

        /// <summary>
        /// Setting this resizes the inner paginator only; the total-page figure inside the stored
        /// texts is not recalculated.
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
