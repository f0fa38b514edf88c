using System.Windows;
using System.Windows.Media;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Presents a visual tree of another thread inside a HostVisual of this one.
    /// </summary>
    public class VisualTargetPresentationSource : PresentationSource
    {
        private readonly VisualTarget visualTarget;

        public VisualTargetPresentationSource(HostVisual hostVisual)
        {
            visualTarget = new VisualTarget(hostVisual);
        }

        public override Visual RootVisual
        {
            get { return visualTarget.RootVisual; }
            set
            {
                Visual oldRoot = visualTarget.RootVisual;
                visualTarget.RootVisual = value;
                RootChanged(oldRoot, value);
                // Nothing lays out a tree under a VisualTarget, so the root is laid out here at its
                // own size.
                if (value is UIElement root)
                {
                    root.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    root.Arrange(new Rect(root.DesiredSize));
                }
            }
        }

        protected override CompositionTarget GetCompositionTargetCore()
        {
            return visualTarget;
        }

        public override bool IsDisposed
        {
            get { return false; }
        }
    }
}
