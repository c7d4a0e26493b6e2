/*
 * Draws a coloured circle with a white cloud outline centred over a period's timeline button,
 * coloured by the period's non-cancelled user requests. Refresh picks the brush and requests a
 * redraw. OnRender draws nothing until Refresh has set a brush. The adorner ignores mouse input
 * and follows the button's visibility. The period comes from the adorned element's DataContext.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Belvovan.BrightPay.Cloud.Data;


namespace Belvovan.BrightPay.Cloud.Wpf
{
    public class PeriodTimelineButtonAdorner : Adorner
    {
        /// <summary>
        /// The circle is 18 units across.
        /// </summary>
        private const double Radius = 9;
        /// <summary>
        /// The cloud's width as a share of the circle's diameter: 2 * 9 * 0.64 = 11.52 units.
        /// </summary>
        private const double CloudScale = 0.64;

        /// <summary>
        /// Null means no indicator is drawn; only Refresh sets it.
        /// </summary>
        private SolidColorBrush _fillBrush;

        /// <summary>
        /// The casts throw if the adorned element is not a FrameworkElement or its DataContext is
        /// not an IPeriod.
        /// </summary>
        private IPeriod Period => (IPeriod) ((FrameworkElement) AdornedElement).DataContext;

        public PeriodTimelineButtonAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // Clicks pass through to the adorned button underneath.
            IsHitTestVisible = false;

            // bind this visual's visibility with the AdornedElement visibility so that
            // it is never visible unless the it's AdornedElement is visible.

            SetBinding(VisibilityProperty, new Binding
            {
                Path = new PropertyPath("IsVisible"),
                Source = AdornedElement,
                Converter = (IValueConverter) FindResource("BooleanToVisibilityConverter"),
                Mode = BindingMode.OneWay
            });
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_fillBrush == null)
                return;

            // The rect starts at the origin and has the button's size, so its centre is half the
            // width and half the height.
            var r = new Rect(AdornedElement.RenderSize);

            drawingContext.DrawEllipse(_fillBrush, null, new Point(
                r.X + r.Width * 0.5, r.Y + r.Height * 0.5), Radius, Radius);

            // The path is in its own large coordinate space and is parsed again on every render;
            // its bounds are measured below rather than fixed.
            var geometry = Geometry.Parse("F1 M 227.746,87.634 C 227.760,87.110 227.768,86.585 227.768,86.057 " +
                                          "C 227.768,53.585 201.443,27.260 168.971,27.260 C 166.055,27.260 163.190,27.476 " +
                                          "160.388,27.886 C 148.011,10.981 128.022,0.000 105.465,0.000 C 67.893,0.000 37.435," +
                                          "30.458 37.435,68.030 C 37.435,68.333 37.443,68.633 37.447,68.935 C 15.530,77.480 " +
                                          "0.000,98.792 0.000,123.733 C 0.000,156.206 26.324,182.530 58.797,182.530 C 87.357," +
                                          "182.530 182.334,182.530 206.086,182.530 C 233.653,182.530 256.000,160.183 " +
                                          "256.000,132.616 C 256.000,112.811 244.465,95.700 227.746,87.634 Z");

            var targetWidth = 2 * Radius * CloudScale;
            // Keeps the path's aspect ratio; bounds of 256 by 182.5 would give 11.52 * 182.5 / 256
            // ≈ 8.21.
            var targetHeight = targetWidth * geometry.Bounds.Height / geometry.Bounds.Width;
            // One uniform factor maps the path's width onto targetWidth, e.g. 11.52 / 256 = 0.045.
            var scale = targetWidth / geometry.Bounds.Width;

            // The translate is pushed first, so it applies after the scale and places the shrunken
            // cloud centred on the button.
            drawingContext.PushTransform(new TranslateTransform(
                r.X + r.Width * 0.5 - targetWidth * 0.5, r.Y + r.Height * 0.5 - targetHeight * 0.5));
            drawingContext.PushTransform(new ScaleTransform(scale, scale));
            // The pen width is divided by the scale so the stroke ends up 1.4 units thick on
            // screen.
            drawingContext.DrawGeometry(null, new Pen(Brushes.White, 1.4 / scale), geometry);
            // Both pushed transforms are popped so they do not affect later drawing.
            drawingContext.Pop();
            drawingContext.Pop();
        }

        public void Refresh()
        {
            // Cancelled requests do not count; a null request list leaves userRequests null.
            var userRequests = Period.UserRequests?
                .Where(e => e.Status != UserRequestStatus.Cancelled)
                .ToList();
            if (userRequests == null || userRequests.Count == 0)
            {
                _fillBrush = null;
            }
            else if (userRequests.Count == 1)
            {
                // For a single request with a status not listed here, the previous brush is kept.
                if (userRequests[0].Status == UserRequestStatus.Pending)
                {
                    _fillBrush = (SolidColorBrush) FindResource("PendingRequestBrush");
                }
                else if (userRequests[0].Status == UserRequestStatus.Sent ||
                         userRequests[0].Status == UserRequestStatus.FileDownloaded ||
                         userRequests[0].Status == UserRequestStatus.FileUploaded ||
                         userRequests[0].Status == UserRequestStatus.Rejected)
                {
                    _fillBrush = (SolidColorBrush) FindResource("ActionableRequestBrush");
                }
            }
            else
            {
                // Two or more active requests always use the actionable brush, whatever their
                // statuses.
                _fillBrush = (SolidColorBrush) FindResource("ActionableRequestBrush");
            }

            // Forces OnRender to run with the new brush.
            InvalidateVisual();
        }
    }
}
