/*
 * Draws a ring chart by turning each datum into one filled wedge of a donut on a fixed 100 by 100
 * canvas, which a uniformly stretched Viewbox scales to the control's size. SetData clears the
 * canvas and walks the data in order, passing each datum the running sum of the earlier
 * percentages as its start offset. AddSegment turns fractions of a whole into degrees and traces
 * each wedge as a polygon, outer edge forward and then inner edge back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Belvovan.IE.BrightContracts.UI
{
    public class DonutChart : UserControl
    {
        #region Constants
        
        private const double DegreesInCircle = 360;
        
        private const double Radius = 50;
        
        /// <summary>
        /// Used in two ways. As a fraction, segments under 0.05 (5%, 18 degrees) are skipped. As
        /// degrees, a span above 359.95 counts as a full ring.
        /// </summary>
        private const double Tolerance = 0.05;
        
        #endregion
        
        #region Fields
        
        private readonly Viewbox _viewbox;
        
        private readonly Canvas _canvas;

        #endregion

        #region Properties

        /// <summary>
        /// Fraction of the radius taken up by the ring. The default 0.5 gives an inner radius of 50
        /// - 25 = 25, and 1 gives 0, which draws a full pie. It is read when segments are built, so
        /// a new value shows after the next SetData.
        /// </summary>
        public double InnerDepth
        {
            get { return (double)GetValue(InnerDepthProperty); }
            set { SetValue(InnerDepthProperty, value); }
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty InnerDepthProperty = DependencyProperty.Register("InnerDepth", typeof (double), typeof(DonutChart), new PropertyMetadata(0.5, OnPropertyChanged));

        #endregion

        public DonutChart()
        {
            _viewbox = new Viewbox {Stretch = Stretch.Uniform};
            Content = _viewbox;

            // 100 by 100 matches twice Radius, so every point computed around the center (50, 50)
            // lies on the canvas.
            _canvas = new Canvas {Width = 100.0, Height = 100.0};
            _viewbox.Child = _canvas;
        }
        
        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Percentages are fractions of the whole: 0.25 is a quarter turn. Offsets are summed
        /// without normalising. A datum skipped for being tiny still moves the offset forward, so
        /// its arc is left empty.
        /// </summary>
        public void SetData(List<DonutChartDatum> data)
        {
            _canvas.Children.Clear();

            var angle = 0.0;
            foreach (var datum in data)
            {
                AddSegment(datum, angle);
                angle += datum.Percentage;
            }
        }

        private void AddSegment(DonutChartDatum datum, double percentageOffset)
        {
            if (double.IsNaN(datum.Percentage) || Math.Abs(datum.Percentage) < Tolerance)
                return;

            var start = percentageOffset * DegreesInCircle;
            var stop = start + datum.Percentage * DegreesInCircle;
            // Example: a percentage of 1.0 gives 360 > 359.95, so the segment counts as a full
            // ring. The two radial edges are then left unstroked, which avoids a white line at the
            // top.
            var isFullRing = stop - start > 0 + (DegreesInCircle - Tolerance);

            var data = new StreamGeometry();
            using (var context = data.Open())
            {
                var center = new Point(Radius, Radius);

                var outerRadiusX = Radius;
                var outerRadiusY = Radius;

                var innerBorderSize = outerRadiusX * InnerDepth;

                var innerRadiusX = outerRadiusX - innerBorderSize;
                var innerRadiusY = outerRadiusY - innerBorderSize;

                var isFirstPoint = true;
                // Steps one degree at a time from start. If the span is not a whole number, the
                // last point falls short of stop: 0 to 90.5 ends at 90, and the line to the inner
                // edge at stop covers the last half degree. Arc edges are never stroked, so only
                // the radial edges get the white outline between wedges.
                for (var i = start; i <= stop; i++)
                {
                    var x = center.X + outerRadiusX * Math.Cos(GetRadian(i));
                    var y = center.Y + outerRadiusY * Math.Sin(GetRadian(i));
                    var p = new Point(x, y);

                    if (isFirstPoint)
                    {
                        context.BeginFigure(p, true, true);
                        isFirstPoint = false;
                    }

                    context.LineTo(p, false, false);
                }

                {
                    var x = center.X + innerRadiusX * Math.Cos(GetRadian(stop));
                    var y = center.Y + innerRadiusY * Math.Sin(GetRadian(stop));
                    var p = new Point(x, y);
                    context.LineTo(p, !isFullRing, false);
                }

                // The inner edge is walked backwards so the outline runs outer forward, inner
                // back, and does not cross itself.
                for (var i = stop; i >= start; i--)
                {
                    var x = center.X + innerRadiusX * Math.Cos(GetRadian(i));
                    var y = center.Y + innerRadiusY * Math.Sin(GetRadian(i));
                    var p = new Point(x, y);
                    context.LineTo(p, false, false);
                }

                {
                    var x = center.X + outerRadiusX * Math.Cos(GetRadian(start));
                    var y = center.Y + outerRadiusY * Math.Sin(GetRadian(start));
                    var p = new Point(x, y);
                    context.LineTo(p, !isFullRing, false);
                }


                context.Close();
            }

            var shape = new Path
            {
                StrokeThickness = 1, 
                Stroke = Brushes.White, 
                Fill = datum.Fill, 
                Data = data
            };

            // Path coordinates are already in canvas space, so the shape is pinned at the origin.
            Canvas.SetLeft(shape, 0.0);
            Canvas.SetTop(shape, 0.0);
            _canvas.Children.Add(shape);
        }

        private static double GetRadian(double angle)
        {
            // Subtracts 90 so that angle 0 points up. For 0 the result is -π/2, with cos 0 and sin
            // -1, which gives (50, 0), top center. Because canvas y grows downward, rising angles
            // go clockwise.
            return (Math.PI / 180) * (angle - 90);
        }
    }
    
    public class DonutChartDatum
    {
        /// <summary>
        /// DonutChart never reads Label.
        /// </summary>
        public string Label { get; set; }
        
        public double Percentage { get; set; }
        
        public Brush Fill { get; set; }

        public DonutChartDatum(string label, double percentage, Brush fill)
        {
            this.Label = label;
            this.Percentage = percentage;
            this.Fill = fill;
        }        
    }
}
