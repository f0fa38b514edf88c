using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// The spinning arc that LoadingIndicator hosts on its own thread. Both Raise methods may be
    /// called from any thread: they run on the spinner's dispatcher.
    /// </summary>
    public class CircularLoadingIndicator : FrameworkElement
    {
        private readonly RotateTransform rotation = new RotateTransform();
        private readonly DoubleAnimation spin = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever };

        public CircularLoadingIndicator()
        {
            RenderTransform = rotation;
            RenderTransformOrigin = new Point(0.5, 0.5);
            Visibility = Visibility.Hidden;
        }

        public void RaiseActivated()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Visibility = Visibility.Visible;
                rotation.BeginAnimation(RotateTransform.AngleProperty, spin);
            }));
        }

        public void RaiseDeActivated()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                rotation.BeginAnimation(RotateTransform.AngleProperty, null);
                Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Three quarters of a circle inside the element's bounds.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen(Brushes.SteelBlue, 6);
            double radius = Math.Min(ActualWidth, ActualHeight) / 2 - pen.Thickness;
            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            var arc = new StreamGeometry();
            using (StreamGeometryContext context = arc.Open())
            {
                context.BeginFigure(new Point(center.X, center.Y - radius), false, false);
                context.ArcTo(new Point(center.X - radius, center.Y), new Size(radius, radius), 0, true, SweepDirection.Clockwise, true, false);
            }
            drawingContext.DrawGeometry(null, pen, arc);
        }
    }
}
