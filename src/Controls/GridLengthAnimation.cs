/*
 * Animates a GridLength, such as a row height or column width, moving in a straight line from From
 * to To as the clock progresses. The result always carries To's unit type. The origin and
 * destination values WPF passes in are ignored, so both From and To need to be set.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace PelriBex.Presentation.Controls
{
    class GridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        static GridLengthAnimation()
        {
            FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));
            ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        }

        public override Type TargetPropertyType
        {
            get
            {
                return typeof(GridLength);
            }
        }

        /// <summary>
        /// Required by Freezable so that copies of the animation are created as this type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        public GridLength From
        {
            get
            {
                return (GridLength)GetValue(FromProperty);
            }

            set
            {
                SetValue(FromProperty, value);
            }
        }

        public GridLength To
        {
            get
            {
                return (GridLength)GetValue(ToProperty);
            }

            set
            {
                SetValue(ToProperty, value);
            }
        }

        /// <summary>
        /// Both branches give the same straight-line value from fromVal toward toVal. Example: From
        /// 200 and To 50 at progress 0.4 gives 0.6 × 150 + 50 = 140; From 50 and To 200 gives 0.4 ×
        /// 150 + 50 = 110.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue,
            object defaultDestinationValue, AnimationClock animationClock)
        {
            double fromVal = ((GridLength)GetValue(FromProperty)).Value;
            double toVal = ((GridLength)GetValue(ToProperty)).Value;

            if (fromVal > toVal)
            {
                return new GridLength((1 - animationClock.CurrentProgress.Value) *
                    (fromVal - toVal) + toVal, ((GridLength)GetValue(ToProperty)).GridUnitType);
            }
            else
            {
                return new GridLength(animationClock.CurrentProgress.Value *
                    (toVal - fromVal) + fromVal, ((GridLength)GetValue(ToProperty)).GridUnitType);
            }
        }
    }
}
