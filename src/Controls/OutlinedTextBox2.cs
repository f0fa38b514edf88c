/*
 * Text box that strokes the outline of its text using a geometry rebuilt on every render. OnRender
 * lays out a FormattedText with the box's font, alignment, wrapping and decorations.
 * EnsureGeometry turns that text into a Geometry at an offset chosen by alignment and wrapping,
 * and the shared pen draws it. Each text change invalidates the visual so the outline follows
 * typing, and the class's own FlowDirection holds the outline's direction while the base control
 * stays left-to-right.
 */
using PelriBex.Properties;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace PelriBex.Presentation.Controls
{
    public class OutlinedTextBox2 : TextBox
    {
       

        #region Fields

        private FormattedText _FormattedText;
        private Geometry _TextGeometry;
        private FlowDirection _flowDirection;
        /// <summary>
        /// When false, OnRender draws no outline.
        /// </summary>
        public bool DrawStroke = true;

#endregion Fields

#region Ctors

        [Obsolete]
        public OutlinedTextBox2()
        {
            Foreground = Brushes.Black;
            base.FlowDirection = FlowDirection.LeftToRight;

            _FormattedText =
                new FormattedText(Text ?? "", CultureInfo.CurrentUICulture, _flowDirection,
                    new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                    FontSize, Brushes.Black);
        }

      

        #endregion Ctors

        #region Methods

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            InvalidateVisual();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Static, so one pen serves every instance, with its width taken from
        /// Settings.Default.Pen; setting OutlinePen on one box changes all of them.
        /// </summary>
        private static Pen _Pen = new Pen(Brushes.White, Settings.Default.Pen)
        {
            DashCap = PenLineCap.Round,
            EndLineCap = PenLineCap.Round,
            LineJoin = PenLineJoin.Round,
            StartLineCap = PenLineCap.Round,
        };

        public Pen OutlinePen
        {
            get { return _Pen; }
            set { _Pen = value; }
        }

        /// <summary>
        /// Hides the base property, so only code using an OutlinedTextBox2 reference reaches it.
        /// Right-to-left also right-aligns the text, while left-to-right leaves the alignment as it
        /// was.
        /// </summary>
        public new FlowDirection FlowDirection
        {
            get
            {
                return _flowDirection;
            }
            set
            {
                _flowDirection = value;
                if (value == FlowDirection.RightToLeft)
                {
                    TextAlignment = TextAlignment.Right;
                }
            }
        }

        #endregion Properties

        [Obsolete]
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!DrawStroke)
            {
                return;
            }
            
            _FormattedText =
                new FormattedText(Text ?? "", CultureInfo.CurrentUICulture, _flowDirection,
                    new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                    FontSize, Brushes.Black);

            // Matches the box's wrapping so that the outline lines up with the text shown: wrapped
            // text breaks at the box's width, less the 2-unit inset on each side.
            _FormattedText.MaxLineCount = TextWrapping == TextWrapping.NoWrap ? 1 : int.MaxValue;
            if (TextWrapping != TextWrapping.NoWrap)
                _FormattedText.MaxTextWidth = Math.Max(0, ActualWidth - 4);
            _FormattedText.TextAlignment = TextAlignment;
            _FormattedText.SetTextDecorations(TextDecorations);

            EnsureGeometry();
            drawingContext.DrawGeometry(null, _Pen, _TextGeometry);
        }




        private void EnsureGeometry()
        {
            // The constructor forces the base direction to left-to-right; if it is later set to
            // right-to-left, no outline geometry is built.
            if (base.FlowDirection == FlowDirection.RightToLeft)
            {
                _TextGeometry = null;
            }
            else if (TextAlignment == TextAlignment.Center && TextWrapping == TextWrapping.NoWrap)
            {
                // Unwrapped centred text starts from the middle of the control, because the
                // FormattedText then keeps no width of its own to align within.
                _TextGeometry = _FormattedText.BuildGeometry(new Point(ActualWidth / 2, 0));
            }
            else
            {
                // Otherwise the text starts 2 units in from the left edge.
                _TextGeometry = _FormattedText.BuildGeometry(new Point(2, 0));
            }
        }

    }
}
