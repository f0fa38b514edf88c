using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// A scroll bar that stands apart from the ScrollViewer it moves, and keeps in step with that
    /// viewer's offset in its own Orientation.
    /// </summary>
    public class BindableScrollBar : ScrollBar
    {
        public static readonly DependencyProperty BoundScrollViewerProperty =
            DependencyProperty.Register("BoundScrollViewer", typeof(ScrollViewer), typeof(BindableScrollBar),
                new PropertyMetadata(null, BoundScrollViewerChanged));

        public ScrollViewer BoundScrollViewer
        {
            get { return (ScrollViewer)GetValue(BoundScrollViewerProperty); }
            set { SetValue(BoundScrollViewerProperty, value); }
        }

        private static void BoundScrollViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bar = (BindableScrollBar)d;
            if (e.OldValue is ScrollViewer oldViewer)
                oldViewer.ScrollChanged -= bar.Viewer_ScrollChanged;
            if (e.NewValue is ScrollViewer newViewer)
                newViewer.ScrollChanged += bar.Viewer_ScrollChanged;
        }

        /// <summary>
        /// Follows the viewer: its scrollable extent, viewport and offset.
        /// </summary>
        private void Viewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var viewer = (ScrollViewer)sender;
            bool horizontal = Orientation == Orientation.Horizontal;
            Maximum = horizontal ? viewer.ScrollableWidth : viewer.ScrollableHeight;
            ViewportSize = horizontal ? viewer.ViewportWidth : viewer.ViewportHeight;
            LargeChange = ViewportSize;
            Value = horizontal ? viewer.HorizontalOffset : viewer.VerticalOffset;
        }

        /// <summary>
        /// Moves the viewer when the bar is dragged or clicked.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            ScrollViewer viewer = BoundScrollViewer;
            if (viewer == null)
                return;
            if (Orientation == Orientation.Horizontal)
                viewer.ScrollToHorizontalOffset(newValue);
            else
                viewer.ScrollToVerticalOffset(newValue);
        }
    }
}
