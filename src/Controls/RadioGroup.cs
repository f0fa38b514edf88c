/*
 * A GroupBox that builds RadioButtons at runtime into the ContStack panel, tagging each with its
 * insertion index. Each Add overload wires the button's Checked event to record that index (and,
 * for two overloads, an int or string value) and raise SelectionChanged. When Sense is ON, the
 * checked button is moved to the top of the panel after SelectedIndex is set and when the closing
 * storyboard completes. The opening storyboard's completion handler shifts the margin to keep the
 * list on screen or to open it downward, and the closing handler restores the margin saved on
 * first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace PelriBex.Presentation.Controls
{
    public partial class RadioGroup : GroupBox
    {
        /// <summary>
        /// Next Tag to hand out and the number of buttons added; Rev and reordering never change
        /// it.
        /// </summary>
        private int count = 0;
        public RadioGroup()
        {
            InitializeComponent();
            // StateProperty has no default in its metadata, so without this line State would read
            // as Opened, the enum's zero value.
            State = RadioState.Closed;
        }

        public enum RadioSense
        {
            OFF,
            ON
        }
        public enum RadioDirection
        {
            Up,
            Down
        }
        public enum RadioState
        {
            Opened,
            Closed
        }

        public static readonly DependencyProperty SenseProperty = DependencyProperty.Register("Sense", typeof(RadioSense), typeof(RadioGroup), new PropertyMetadata(RadioSense.ON));
        public RadioSense Sense
        {
            get { return (RadioSense)GetValue(SenseProperty); }
            set { SetValue(SenseProperty, value); }
        }

        public static readonly DependencyProperty OpenDirectionProperty = DependencyProperty.Register("OpenDirection", typeof(RadioDirection), typeof(RadioGroup), new PropertyMetadata(RadioDirection.Up));
        public RadioDirection OpenDirection
        {
            get { return (RadioDirection)GetValue(OpenDirectionProperty); }
            set { SetValue(OpenDirectionProperty, value); }
        }

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(RadioState), typeof(RadioGroup));
        public RadioState State
        {
            get { return (RadioState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        private void Background_Changed(object sender, EventArgs e)
        {

        }

        public int Count => count;

        public event EventHandler SelectionChanged;
        /// <summary>
        /// Tag of the last checked button, or -1; it is an insertion index, not the button's
        /// current position in the panel.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Stays -1 until a button from Add(string, int) is checked, and is not reset when a button
        /// from another overload is checked; the same holds for the string code below.
        /// </summary>
        private int selectedValue = -1;
        private string selectedValueStringCode = string.Empty;

        /// <summary>
        /// Only changes the sort direction used in changeSelectedPos; Rev does not set it.
        /// </summary>
        public bool IsReversed { get; set; }
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }

            // For -1 every button is unchecked and SelectionChanged is not raised. Otherwise the
            // button whose Tag matches is checked, e.g. 2 selects the third button added; checking
            // it fires its Checked handler, which raises SelectionChanged. A value with no
            // matching Tag is still stored.
            set
            {
                if (value == -1)
                {
                    foreach (RadioButton item in ContStack.Children)
                    {
                        item.IsChecked = false;
                    }
                }

                else
                {
                    foreach (RadioButton item in ContStack.Children)
                    {
                        if ((int)item.Tag == value)
                        {
                            item.IsChecked = true;
                            break;
                        }
                    }
                }

                selectedIndex = value;
                if (Sense == RadioSense.ON)
                {
                    changeSelectedPos();
                }
            }
        }
        public int SelectedValue
        {
            get
            {
                return selectedValue;
            }

            set
            {
                selectedValue = value;
            }
        }
        public string SelectedValueStringCode
        {
            get
            {
                return selectedValueStringCode;
            }

            set
            {
                selectedValueStringCode = value;
            }
        }
        /// <summary>
        /// Text of the first checked button in current panel order, or an empty string when none is
        /// checked.
        /// </summary>
        public string SelectedContent
        {
            get
            {
                foreach (RadioButton item in ContStack.Children)
                {
                    if (item.IsChecked == true)
                        return item.Content.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Tags run 0, 1, 2… in add order. The negative top margin packs rows closer, and MaxHeight
        /// grows by 1.5 × FontSize per button, e.g. 18 for FontSize 12.
        /// </summary>
        public void Add(string Text)
        {

            RadioButton rb = new RadioButton()
            {
                Content = Text,
                Tag = count,
                Margin = new Thickness(0, -5, 0, 0)
            };
            rb.Checked += (s, ee) =>
            {
                selectedIndex = (int)((RadioButton)s).Tag;
                SelectionChanged?.Invoke(this, new EventArgs());
            };
            ContStack.Children.Add(rb);
            MaxHeight += FontSize * 1.5;
            count++;
        }
        /// <summary>
        /// Same as Add(string), but each button's closure captures its own Value and stores it in
        /// SelectedValue when checked.
        /// </summary>
        public void Add(string Text, int Value)
        {

            RadioButton rb = new RadioButton()
            {
                Content = Text,
                Tag = count,
                Margin = new Thickness(0, -5, 0, 0)
            };
            rb.Checked += (s, ee) =>
            {
                selectedValue = Value;
                selectedIndex = (int)((RadioButton)s).Tag;
                SelectionChanged?.Invoke(this, new EventArgs());
            };
            ContStack.Children.Add(rb);
            MaxHeight += FontSize * 1.5;
            count++;
        }

        /// <summary>
        /// Same as Add(string), but the checked button's Value goes into SelectedValueStringCode.
        /// </summary>
        public void Add(string Text, string Value)
        {

            RadioButton rb = new RadioButton()
            {
                Content = Text,
                Tag = count,
                Margin = new Thickness(0, -5, 0, 0)
            };
            rb.Checked += (s, ee) =>
            {
                SelectedValueStringCode = Value;
                selectedIndex = (int)((RadioButton)s).Tag;
                SelectionChanged?.Invoke(this, new EventArgs());
            };
            ContStack.Children.Add(rb);
            MaxHeight += FontSize * 1.5;
            count++;
        }

        /// <summary>
        /// Reverses the current child order by moving children from the front onto a stack and
        /// popping them back, e.g. A,B,C becomes C,B,A; Tags are untouched and 10 is only the
        /// initial capacity.
        /// </summary>
        public void Rev()
        {
            Stack<UIElement> s = new Stack<UIElement>(10);
            while (ContStack.Children.Count > 0)
            {
                s.Push(ContStack.Children[0]);
                ContStack.Children.RemoveAt(0);
            }

            while (s.Count > 0)
            {
                ContStack.Children.Add(s.Pop());
            }
            s.Clear();
        }

        /// <summary>
        /// Saved resting margin; -10000 on every side marks it as not yet captured.
        /// </summary>
        public Thickness margin = new Thickness(-10000d);

        /// <summary>
        /// Rebuilds the panel sorted by Tag (descending when IsReversed), then moves the checked
        /// button to the front. Example: tags 0,1,2 with 2 checked gives 2,0,1, or 2,1,0 when
        /// reversed. Does nothing while no index is selected.
        /// </summary>
        private void changeSelectedPos()
        {
            if (selectedIndex == -1)
                return;
            List<RadioButton> RBs = ContStack.Children.OfType<RadioButton>().ToList();
            List<RadioButton> newList;
            if (IsReversed)
                newList = RBs.Where(s => true).OrderBy(s => s.Tag).Reverse().ToList();
            else
                newList = RBs.Where(s => true).OrderBy(s => s.Tag).ToList();
            RBs.Clear();

            ContStack.Children.Clear();
            foreach (var item in newList)
            {
                ContStack.Children.Add(item);
            }

            foreach (RadioButton item in ContStack.Children)
            {
                if (item.IsChecked == true)
                {
                    // The loop breaks right after moving the item because the Children collection
                    // was modified during enumeration.
                    ContStack.Children.Remove(item);
                    ContStack.Children.Insert(0, item);
                    break;
                }
            }

            newList.Clear();
        }

        /// <summary>
        /// The resting margin is saved only once, on the first load while it still holds the
        /// sentinel.
        /// </summary>
        private void element_Loaded(object sender, RoutedEventArgs e)
        {
            if (margin.Left == -10000)
                margin = Margin;
        }

        /// <summary>
        /// Lowers the bottom margin by offset (default 100) only when the group's top on screen
        /// plus its natural height passes the work area bottom, e.g. top 700 plus height 150
        /// against bottom 800.
        /// </summary>
        private void AdjustGroupPosition(double offset = -100)
        {
            var margin = this.Margin;

            // PointToScreen gives device pixels; the work area and sizes are device-independent.
            var topLeft = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(this.PointToScreen(new Point(0, 0)));

            double screenHeight = SystemParameters.WorkArea.Bottom;

            // Measuring with unlimited space yields the full natural height, regardless of the
            // current layout size.
            this.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double desiredHeight = this.DesiredSize.Height;

            if (topLeft.Y + desiredHeight > screenHeight)
                this.Margin = new Thickness(margin.Left, margin.Top, margin.Right, margin.Bottom + offset);
        }

        /// <summary>
        /// Closing finished: marks Closed, reorders when Sense is ON, then restores the saved
        /// margin, undoing any shift made on opening.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            State = RadioState.Closed;
            if (Sense == RadioSense.ON)
            {
                changeSelectedPos();
            }
            Margin = margin;
        }
        /// <summary>
        /// Opening finished: marks Opened. With Sense ON, an overflow past the work area bottom
        /// lifts the group by desiredHeight - 40 (e.g. 160 for height 200) and skips the Down
        /// adjustment; otherwise Down sets the bottom margin to -(desiredHeight - 40).
        /// </summary>
        private void Storyboard_Completed_1(object sender, EventArgs e)
        {
            State = RadioState.Opened;

            if (Sense == RadioSense.ON)
            {
                double screenHeight = SystemParameters.WorkArea.Bottom;
                double _maxScreenWidth = SystemParameters.WorkArea.Top;

                // PointToScreen gives device pixels; the work area and sizes are device-independent.
                var topLeft = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(this.PointToScreen(new Point(0, 0)));

                this.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double desiredHeight = this.DesiredSize.Height;

                if (topLeft.Y + desiredHeight > screenHeight)
                {
                    this.Margin = new Thickness(this.Margin.Left, this.Margin.Top - (desiredHeight - 40), this.Margin.Right, this.Margin.Bottom);
                    return;
                }

                if (OpenDirection == RadioDirection.Down)
                    this.Margin = new Thickness(this.Margin.Left, this.Margin.Top, this.Margin.Right, -desiredHeight + 40);
            }
        }
    }
}
