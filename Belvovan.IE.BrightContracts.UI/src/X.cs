/*
 * Draws a cross as two unfilled, open strokes between opposite corners of the shape's DesiredSize.
 * Each read of DefiningGeometry builds and freezes a new StreamGeometry, so the cross follows the
 * current size.
 */
using System.Windows;
using System.Windows.Media;

namespace Belvovan.IE.BrightContracts.UI
{
    public class X : System.Windows.Shapes.Shape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                StreamGeometry _geometryCache = new StreamGeometry();
                using (StreamGeometryContext geometryContext = _geometryCache.Open())
                {
                    this.Draw(geometryContext);
                }
                _geometryCache.Freeze();
                return _geometryCache;
            }
        }

        private void Draw(StreamGeometryContext context)
        {
            context.BeginFigure(new Point(0.0, 0.0), false, false);
            context.LineTo(new Point(this.DesiredSize.Width, this.DesiredSize.Height), true, false);
            // A second figure starts at the top right, so 100x50 gives (0,0)-(100,50) and
            // (100,0)-(0,50).
            context.BeginFigure(new Point(this.DesiredSize.Width, 0.0), false, false);
            context.LineTo(new Point(0.0, this.DesiredSize.Height), true, false);
        }
    }
}
