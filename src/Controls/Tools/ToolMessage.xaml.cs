/*
 * Scrollable message list that tracks how many messages it holds and how many are still unread.
 * Add appends a Message to container and raises the counts. On every scroll, TestRead hit-tests
 * the four inset corners of each unread message in the main window, marks it read only when all
 * four land on that message, and lowers UnreadCount. Both counts are dependency properties with
 * private setters, so bindings see each change but only this class can write them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class ToolMessage : ScrollViewer
    {
        #region - FEILDS -
        private bool once = true;
        #endregion
        #region - CTOR -
        public ToolMessage()
        {
            InitializeComponent();
            Loaded += ToolMessage_Loaded;

            // Counts start at zero and change only through Add and TestRead.
            this.MessageCount = this.UnreadCount = 0;
        }

        public void TestRead()
        {
            // When every message is read there is nothing to test, so most scrolls skip the hit
            // tests entirely.
            if (UnreadCount == 0)
                return;
            bool IsPartiallyClickable;
            foreach (var child in container.Children)
            {
                // The cast assumes container holds only Message children. It sits outside the try,
                // so any other kind of child throws from here.
                Message message = (Message)child;
                if (!message.Read)
                {
                    try
                    {
                        IsPartiallyClickable = false;
                        // Only a fully visible message counts as read; a partially visible one
                        // stays unread and is tested again on the next scroll. Any exception, such
                        // as a message with no presentation source yet, is swallowed and the
                        // message stays unread.
                        if (isElementClickable<Message>(Application.Current.MainWindow, message, out IsPartiallyClickable))
                        {
                            message.Read = true;
                            UnreadCount--;
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion
        #region - METHODS -
        async void ToolMessage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// A message added as already read raises only MessageCount. An unread one also raises
        /// UnreadCount, which TestRead lowers later.
        /// </summary>
        public void Add(string Message, string Date, bool Read)
        {
            Message msg = new Message();
            msg.Date = Date;
            msg.Text = Message;
            msg.Read = Read;
            container.Children.Add(msg);
            MessageCount++;
            if (!Read)
                UnreadCount++;
        }
        #endregion
        #region - DP -
        public static readonly DependencyProperty MessageCountProperty = DependencyProperty.Register("MessageCount", typeof(int), typeof(ToolMessage));
        public int MessageCount
        {
            get
            {
                return (int)GetValue(MessageCountProperty);
            }
            private set
            {
                SetValue(MessageCountProperty, value);
            }
        }

        public static readonly DependencyProperty UnreadCountProperty = DependencyProperty.Register("UnreadCount", typeof(int), typeof(ToolMessage));
        public int UnreadCount
        {
            get
            {
                return (int)GetValue(UnreadCountProperty);
            }
            private set
            {
                SetValue(UnreadCountProperty, value);
            }
        }
        #endregion
        #region - ::HELPER ::  -
        /// <summary>
        /// Each probe point sits 1 unit inside its corner so it lands on the element rather than on
        /// its edge. Example: a 100 by 50 rect at (10, 20) probes (11, 21), (11, 69), (109, 21) and
        /// (109, 69). The return value needs all four points to hit; isPartiallyClickable is set
        /// when any one hits.
        /// </summary>
        bool isElementClickable<T>(UIElement container, UIElement element, out bool isPartiallyClickable)
        {
            isPartiallyClickable = false;
            var rect = GetAbsolutePlacement((FrameworkElement)element);

            var c1 = GetIsPointClickable<T>(container, element, new Point(rect.TopLeft.X + 1, rect.TopLeft.Y + 1));
            var c2 = GetIsPointClickable<T>(container, element, new Point(rect.BottomLeft.X + 1, rect.BottomLeft.Y - 1));
            var c3 = GetIsPointClickable<T>(container, element, new Point(rect.TopRight.X - 1, rect.TopRight.Y + 1));
            var c4 = GetIsPointClickable<T>(container, element, new Point(rect.BottomRight.X - 1, rect.BottomRight.Y - 1));

            if (c1 || c2 || c3 || c4) { isPartiallyClickable = true; }

            return c1 && c2 && c3 && c4;
        }

        public static Rect GetAbsolutePlacement(FrameworkElement element, bool relativeToScreen = false)
        {
            // PointToScreen gives device pixels; the sizes and the hit test are device-independent.
            var fromDevice = PresentationSource.FromVisual(element).CompositionTarget.TransformFromDevice;
            var absolutePos = fromDevice.Transform(element.PointToScreen(new Point(0, 0)));
            if (relativeToScreen)
            {
                return new Rect(absolutePos.X, absolutePos.Y, element.ActualWidth, element.ActualHeight);
            }
            // Subtracting the main window's origin makes the rect relative to that window. This
            // matches the coordinates HitTest works in when TestRead passes the main window as
            // container.
            var posMW = fromDevice.Transform(Application.Current.MainWindow.PointToScreen(new Point(0, 0)));
            absolutePos = new Point(absolutePos.X - posMW.X, absolutePos.Y - posMW.Y);
            return new Rect(absolutePos.X, absolutePos.Y, element.ActualWidth, element.ActualHeight);
        }

        bool GetIsPointClickable<T>(UIElement container, UIElement element, Point p)
        {
            DependencyObject hit = HitTest<T>(p, container);

            if (hit == null) { return false; }

            return isElementChildOfElement(hit, element);
        }

        /// <summary>
        /// The test can end in two ways. When the filter meets a visual of type T, it records that
        /// visual and stops the whole test, so a Message is returned as itself rather than as one
        /// of its parts. Otherwise the first visible UIElement passed to the result callback is
        /// kept, and invisible hits are skipped. If neither happens, the result is null.
        /// </summary>
        DependencyObject HitTest<T>(Point p, UIElement container)
        {
            PointHitTestParameters hitTestParameters = new PointHitTestParameters(p);
            DependencyObject hitTestResult = null;


            HitTestResultCallback resultCallback = (result) =>
            {
                UIElement visual = result.VisualHit as UIElement;
                if (visual != null && visual.Visibility == Visibility.Visible)
                {
                    hitTestResult = result.VisualHit;
                    return HitTestResultBehavior.Stop;
                }
                return HitTestResultBehavior.Continue;
            };


            HitTestFilterCallback filterCallback = (potentialHitTestTarget) =>
            {
                if (potentialHitTestTarget is T)
                {

                    { hitTestResult = potentialHitTestTarget; }
                    return HitTestFilterBehavior.Stop;
                }
                return HitTestFilterBehavior.Continue;
            };


            VisualTreeHelper.HitTest(container, filterCallback, resultCallback, hitTestParameters);

            return hitTestResult;
        }

        /// <summary>
        /// Matches the element itself or any of its visual descendants by comparing hash codes. The
        /// descendant walk is lazy, so it stops at the first match.
        /// </summary>
        bool isElementChildOfElement(DependencyObject child, DependencyObject parent)
        {
            if (child.GetHashCode() == parent.GetHashCode())
                return true;
            var children = FindVisualChildren<DependencyObject>(parent);
            foreach (var c in children)
            {
                if (c.GetHashCode() == child.GetHashCode())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Walks the visual tree depth-first in pre-order, yielding each child before its own
        /// descendants. A null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T) { yield return (T)child; }
                    foreach (T childOfChild in FindVisualChildren<T>(child)) { yield return childOfChild; }
                }
            }
        }
        #endregion
        #region - EVENTS -
        /// <summary>
        /// Scrolling changes which messages are in view, so visibility is re-checked after each
        /// scroll change.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            TestRead();
        }
        #endregion
    }
}
