/*
 * Draws a loading spinner. A 1x1 canvas holds a ring of line spokes that fade from transparent to
 * opaque, and a storyboard turns the canvas once a second, forever. The Viewbox base scales the
 * unit canvas to the control's size, so the spoke geometry and StrokeThickness are fractions of
 * that size. Setting NumberOfSpokes rebuilds the spokes and starts a new animation, and the
 * constructor makes the first build.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A spinner drawn in a 1x1 canvas and scaled by the Viewbox. Its spokes are created on
    /// construction and rebuilt whenever NumberOfSpokes is set.
    /// </summary>
    public sealed class LoadingWheel : Viewbox
    {
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof (Brush), typeof (LoadingWheel), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// This is in canvas units, so the default 0.075 is 7.5% of the wheel's width.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(LoadingWheel), new PropertyMetadata(0.075));

        public Brush Foreground
        {
            get { return (Brush) GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public double StrokeThickness
        {
            get { return (double) GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        private readonly Canvas _canvas;
        private readonly RotateTransform _rotateTransform;

        public LoadingWheel()
        {
            // Keeps layout from rounding the fractional sizes inside the unit canvas to whole
            // pixels.
            UseLayoutRounding = false;
            _canvas = new Canvas
            {
                Width = 1,
                Height = 1
            };
            _rotateTransform = new RotateTransform
            {
                Angle = 0,
                CenterX = 0.5,
                CenterY = 0.5
            };
            _canvas.RenderTransform = _rotateTransform;
            // The field initializer has already run, so this builds the default 12 spokes and sets
            // the canvas as Child.
            NumberOfSpokes = _numberOfSpokes;
        }

        private int _numberOfSpokes = 12;

        public int NumberOfSpokes
        {
            get { return _numberOfSpokes; }

            set
            {
                _numberOfSpokes = value;

                if (Child == null)
                {
                    Child = _canvas;
                }

                var relativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(LoadingWheel), 1);

                _canvas.Children.Clear();

                for (var i = 0; i < _numberOfSpokes; i++)
                {
                    // Spokes span radius 0.25 to 0.5 about the centre, and each is turned one step
                    // further anticlockwise. Opacity rises from 0 on the first spoke to 1 on the
                    // last. With 12 spokes the step is -30 degrees and spoke 6 has opacity 6/11.
                    var line = new Line
                    {
                        X1 = 0,
                        Y1 = -0.25,
                        X2 = 0,
                        Y2 = -0.5,
                        StrokeThickness = StrokeThickness,
                        Stroke = Foreground,
                        StrokeStartLineCap = PenLineCap.Round,
                        StrokeEndLineCap = PenLineCap.Round,
                        RenderTransform = new RotateTransform(i * (-360.0 / _numberOfSpokes)),
                        Opacity = i * 1.0 / (_numberOfSpokes - 1)
                    };
                    // Putting the line's origin at the canvas centre makes its rotation pivot
                    // there.
                    Canvas.SetLeft(line, 0.5);
                    Canvas.SetTop(line, 0.5);

                    // Binding to the LoadingWheel ancestor overrides the values copied above and
                    // follows later changes without a rebuild.
                    line.SetBinding(Shape.StrokeProperty, new Binding("Foreground")
                    {
                        RelativeSource = relativeSource
                    });

                    line.SetBinding(Shape.StrokeThicknessProperty, new Binding("StrokeThickness")
                    {
                        RelativeSource = relativeSource
                    });

                    _canvas.Children.Add(line);
                }

                var storyboard = new Storyboard
                {
                    RepeatBehavior = RepeatBehavior.Forever
                };

                // With 12 spokes this gives floor(360 / 12) = 30 frames per second.
                Timeline.SetDesiredFrameRate(storyboard, (int) Math.Floor(360.0 / _numberOfSpokes));

                var doubleAnimation = new DoubleAnimation
                {
                    From = 0,
                    To = 360,
                    Duration = TimeSpan.FromSeconds(1)
                };

                Storyboard.SetTarget(doubleAnimation, _canvas);
                Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("RenderTransform.Angle"));
                
                storyboard.Children.Add(doubleAnimation);
                storyboard.Begin(_canvas, true);
            }
        }
    }
}
