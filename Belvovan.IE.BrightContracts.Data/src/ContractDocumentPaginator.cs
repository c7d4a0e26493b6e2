/*
 * Wraps another WPF paginator so that each page it hands out carries a text header and footer
 * built from the contract settings. The constructor fills in every placeholder that is fixed for
 * the whole document once. GetPage fills in the page number, measures the text and adds a
 * DrawingVisual to the inner page's visual before returning that same page. Page count, page size
 * and source pass straight through to the wrapped paginator, so the wrapper never changes how the
 * content is laid out.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    public class ContractDocumentPaginator : DocumentPaginator
    {
        /// <summary>
        /// Inner paginator that does the real layout; its pages are decorated in place and handed
        /// back.
        /// </summary>
        private readonly DocumentPaginator _documentPaginator;

        private readonly ContractsSettings _contractsSettings;

        /// <summary>
        /// Header with every document-wide placeholder already replaced, or null when there is
        /// nothing to draw; only [page] is left for GetPage to fill.
        /// </summary>
        private readonly string _header;

        private readonly string _footer;

        public ContractDocumentPaginator(DocumentPaginator documentPaginator, ContractsSettings contractsSettings, Contract contract, Employer employer)
        {
            _documentPaginator = documentPaginator;
            _contractsSettings = contractsSettings;
            // Full pagination is forced only when a template asks for the total, because PageCount
            // can otherwise reflect only the pages laid out so far. && binds tighter than ||, so
            // the test reads: the header contains the token, or the footer does.
            if (_contractsSettings.Header != null && _contractsSettings.Header.IndexOf("[number of pages]") > -1 || _contractsSettings.Footer != null && _contractsSettings.Footer.IndexOf("[number of pages]") > -1)
            {
                _documentPaginator.ComputePageCount();
            }
            var now = DateTime.Now;
            // The total is offset by the first page number: StartPageNumber 3 and 10 inner pages
            // give 12 (3 - 1 + 10). Date and time are captured once, so every page shows the
            // moment of construction.
            _header = !string.IsNullOrEmpty(_contractsSettings.Header) ? _contractsSettings.Header.Replace("[number of pages]", (_contractsSettings.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            // Each step continues only while the text is non-empty; if a substitution leaves an
            // empty string, the later steps turn it into null and GetPage draws no header.
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[registered-name]", employer.Name) : null;
            // The trade name falls back to the registered name when it is null or empty.
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[first-name]", contract.Name) : null;
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[surname]", contract.Surname) : null;
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[date-of-contract]", contract.DateOfContract.ToString("dd/MM/yyyy")) : null;
            _header = !string.IsNullOrEmpty(_header) ? _header.Replace("[job-title]", contract.JobType) : null;

            // The footer goes through the same substitutions, in the same order, as the header.
            _footer = !string.IsNullOrEmpty(_contractsSettings.Footer) ? _contractsSettings.Footer.Replace("[number of pages]", (_contractsSettings.StartPageNumber - 1 + _documentPaginator.PageCount).ToString()).Replace("[date]", now.ToString("dd/MM/yyyy")).Replace("[time]", now.ToString("HH:mm")) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[registered-name]", employer.Name) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[trade-name]", !string.IsNullOrEmpty(employer.TradeName) ? employer.TradeName : employer.Name) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[first-name]", contract.Name) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[surname]", contract.Surname) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[date-of-contract]", contract.DateOfContract.ToString("dd/MM/yyyy")) : null;
            _footer = !string.IsNullOrEmpty(_footer) ? _footer.Replace("[job-title]", contract.JobType) : null;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // The page from the inner paginator is decorated rather than rebuilt, so the header
            // and footer become children of its visual.
            var original = _documentPaginator.GetPage(pageNumber);
            // The inner page's visual must be a ContainerVisual; any other type makes this cast
            // throw.
            var visual = (ContainerVisual)original.Visual;
            if (!string.IsNullOrEmpty(_header))
            {
                // Parity uses the zero-based page index, not StartPageNumber: index 1 is the
                // second printed page, so EvenPages matches odd indices and OddPages matches even
                // ones.
                if (_contractsSettings.HeaderVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_contractsSettings.HeaderVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_contractsSettings.HeaderVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                {
                    var drawingVisual = new DrawingVisual();
                    using (var drawingContext = drawingVisual.RenderOpen())
                    {
                        // [page] is the index plus StartPageNumber, so with StartPageNumber 1 the
                        // first page reads 1. Style, weight and stretch are looked up by name as
                        // static properties of FontStyles, FontWeights and FontStretches (for
                        // example Italic or Bold); a name matching none makes GetProperty return
                        // null and this statement throw. Text is black, at 90% of the body size.
                        var formattedText = new FormattedText(
                            _header.Replace("[page]", (_contractsSettings.StartPageNumber + pageNumber).ToString()),
                            CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight,
                            new Typeface(new FontFamily(_contractsSettings.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_contractsSettings.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_contractsSettings.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_contractsSettings.BodyFontStretch).GetValue(null, null)),
                            _contractsSettings.BodyFontSize * 0.9,
                            Brushes.Black);
                        // Centres the text vertically in the top margin, then moves it 5 units
                        // down: ContentBox.Top 96 and Extent 12 give 48 - 6 + 5 = 47.
                        var point = new Point(0, original.ContentBox.Top / 2 - formattedText.Extent / 2 + 5);
                        // An alignment other than these three leaves X at 0, the page's left edge.
                        if (_contractsSettings.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Left)
                        {
                            point.X = original.ContentBox.Left;
                        }
                        else if (_contractsSettings.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Center)
                        {
                            point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                        }
                        else if (_contractsSettings.HeaderHorizontalAlignmentId == HorizontalAlignmentId.Right)
                        {
                            // Ends the text exactly at the content box's right edge.
                            point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                        }

                        drawingContext.DrawText(formattedText, point);
                    }

                    // Added after the existing children, so it renders above the page content.
                    visual.Children.Add(drawingVisual);
                }
            }
            if (!string.IsNullOrEmpty(_footer))
            {
                // Same zero-based parity rule as the header, read from the footer setting.
                if (_contractsSettings.FooterVisibilityId == HeaderOrFooterVisibilityId.AllPages || (_contractsSettings.FooterVisibilityId == HeaderOrFooterVisibilityId.EvenPages && pageNumber % 2 == 1) || (_contractsSettings.FooterVisibilityId == HeaderOrFooterVisibilityId.OddPages && pageNumber % 2 == 0))
                {
                    var drawingVisual = new DrawingVisual();
                    using (var drawingContext = drawingVisual.RenderOpen())
                    {
                        var formattedText = new FormattedText(
                            _footer.Replace("[page]", (_contractsSettings.StartPageNumber + pageNumber).ToString()),
                            CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight,
                            new Typeface(new FontFamily(_contractsSettings.BodyFontFamilyName), (FontStyle)typeof(FontStyles).GetProperty(_contractsSettings.BodyFontStyle).GetValue(null, null), (FontWeight)typeof(FontWeights).GetProperty(_contractsSettings.BodyFontWeight).GetValue(null, null), (FontStretch)typeof(FontStretches).GetProperty(_contractsSettings.BodyFontStretch).GetValue(null, null)),
                            _contractsSettings.BodyFontSize * 0.9,
                            Brushes.Black);
                        // Centres the text in the bottom margin, then lifts it 5 units: a bleed
                        // height of 1123 and ContentBox.Bottom 1027 leave a 96 margin, so Y = 1123
                        // - 48 - 6 - 5 = 1064.
                        var point = new Point(0, original.BleedBox.Height - (original.BleedBox.Height - original.ContentBox.Bottom) / 2 - formattedText.Extent / 2 - 5);
                        if (_contractsSettings.FooterHorizontalAlignmentId == HorizontalAlignmentId.Left)
                        {
                            point.X = original.ContentBox.Left;
                        }
                        else if (_contractsSettings.FooterHorizontalAlignmentId == HorizontalAlignmentId.Center)
                        {
                            point.X = original.ContentBox.Left + original.ContentBox.Width / 2 - formattedText.Width / 2;
                        }
                        else if (_contractsSettings.FooterHorizontalAlignmentId == HorizontalAlignmentId.Right)
                        {
                            point.X = original.ContentBox.Left + original.ContentBox.Width - formattedText.Width;
                        }
                            
                        drawingContext.DrawText(formattedText, point);
                    }

                    visual.Children.Add(drawingVisual);
                }
            }

            // The inner page object itself is returned, now carrying the added visuals.
            return original;
        }

        /// <summary>
        /// Count and validity come from the inner paginator, which the constructor may already have
        /// paginated fully.
        /// </summary>
        public override bool IsPageCountValid => _documentPaginator.IsPageCountValid;

        public override int PageCount => _documentPaginator.PageCount;

        /// <summary>
        /// A new size goes to the inner paginator; header and footer positions follow each page's
        /// boxes, but the total already written into _header and _footer is not recomputed.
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
