/*
 * Runs a keypad calculator that evaluates each step as keys are pressed, showing the running
 * expression in one text box and the current entry or result in another. Digit handlers build the
 * entry text. The operator, equals, percent and unary handlers fold that entry into a nullable
 * running value, remember the pending operator and set a flag so that the next digit starts a new
 * entry. Keyboard keys call the same handlers, passing the matching button as sender, and one
 * shared storyboard animates whichever button is pressed. A memory value is kept apart and is
 * changed only by the memory buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class ToolCalc : UserControl
    {
        /// <summary>
        /// Running left operand or result. Null means no expression has started; it is set by the
        /// first operator or unary key and dropped by C, or by CE when the expression line is
        /// empty.
        /// </summary>
        double? fNum;
        /// <summary>
        /// Set after an operator, =, % or unary key. While it is set, the next digit replaces the
        /// shown value instead of appending to it, and an operator press swaps the pending
        /// operator.
        /// </summary>
        bool clear = false;
        /// <summary>
        /// Pending binary operator. Perc also marks that the last term was finished by %, √, x² or
        /// 1/x, so that the next operator or unary key starts again from the shown value.
        /// </summary>
        OPs selOp;
        /// <summary>
        /// Right operand of the last =, kept so that pressing = again repeats it.
        /// </summary>
        double secNum;
        /// <summary>
        /// Memory value, touched only by the MC, MR, M+ and M- handlers.
        /// </summary>
        double M = 0.0;

        enum OPs
        {
            Mul, Sum, Min, Div, Perc
        }

        public ToolCalc()
        {
            InitializeComponent();
            // No target element is set, so beginning the storyboard on a button animates that
            // button's own Margin.
            Storyboard.SetTargetProperty(anim1, new PropertyPath(MarginProperty));
            Storyboard.SetTargetProperty(anim2, new PropertyPath(MarginProperty));
            stb.Children.Add(anim1);
            stb.Children.Add(anim2);
        }

        /// <summary>
        /// 1,000,000 ticks is 100 ms: the margin eases out to 3, and then anim2 starts at 100 ms
        /// and eases it back to 1, so a press shows as a 200 ms dip.
        /// </summary>
        ThicknessAnimation anim1 = new ThicknessAnimation(new Thickness(3.0), new Duration(new TimeSpan(1000000))) { DecelerationRatio = 1.0, BeginTime = new TimeSpan(0) };
        ThicknessAnimation anim2 = new ThicknessAnimation(new Thickness(1.0), new Duration(new TimeSpan(1000000))) { DecelerationRatio = 1.0, BeginTime = new TimeSpan(1000000) };

        Storyboard stb = new Storyboard();

        private void numClick(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            // After an operator or a result, the next digit starts a new entry from "0".
            if (clear)
            {
                txt_output.Text = "0";
                clear = false;
            }

            // The character comes from the TextBlock inside the button, which is why the keyboard
            // handler passes the button itself.
            string data = ((TextBlock)((Button)sender).Content).Text;

            // A leading zero is replaced by a digit but kept before a point, so "0" then "." gives
            // "0.".
            if (txt_output.Text == "0" && data != ".") txt_output.Text = "";

            // Caps the entry at 15 characters, including any sign and point; once the entry is
            // full, further keys are ignored.
            if ((data + txt_output.Text).Length > 15) return;

            // Rejects text that would no longer parse, such as a second decimal point after "1.5".
            if (!double.TryParse(txt_output.Text + data, out _)) return;
            txt_output.Text += data;
        }

        private void btn_sign_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);
            // A failed parse leaves temp at 0. Reformatting drops an unfinished form, so "5."
            // becomes "-5".
            double.TryParse(txt_output.Text, out double temp);
            txt_output.Text = (-temp).ToString();
        }

        private void btn_ce_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);
            txt_output.Text = "0";

            // Only the entry is cleared while an expression is pending. After =, the line is
            // empty, so the result held as left operand is dropped as well.
            if (txt_input.Text == "")
                fNum = null;
        }

        private void btn_C_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);
            txt_input.Text = "";
            txt_output.Text = "0";
            // With fNum null, the next operator starts a new expression from the shown value.
            fNum = null;
        }

        /// <summary>
        /// Leaves "0" unchanged and puts "0" back when what is left is no number, such as an empty
        /// text, a bare sign or part of a NaN shown, so the output always parses.
        /// </summary>
        private void btn_back_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);
            // Drops the last character, so "123" becomes "12" and "7" becomes "", which is then
            // put back to "0".
            if (txt_output.Text != "0")
                txt_output.Text = txt_output.Text.Remove(txt_output.Text.Length - 1);

            if (!double.TryParse(txt_output.Text, out _)) txt_output.Text = "0";
        }

        private void txt_input_TextChanged(object sender, TextChangedEventArgs e)
        {
            // MaxValue is clamped to the furthest offset, keeping the newest term in view as the
            // line grows.
            txt_input.ScrollToHorizontalOffset(double.MaxValue);
        }

        private void btn_Op_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            // An operator pressed straight after another operator swaps it: the expression ends in
            // "<symbol> ", so Length-2 is the symbol and removing two characters drops it. After
            // "%" or a unary key the line ends in a finished term instead, handled below.
            if (clear && txt_input.Text != "" && selOp != OPs.Perc)
            {
                if (txt_input.Text[txt_input.Text.Length - 2] == '×' ||
                  txt_input.Text[txt_input.Text.Length - 2] == '÷' ||
                  txt_input.Text[txt_input.Text.Length - 2] == '-' ||
                  txt_input.Text[txt_input.Text.Length - 2] == '+')
                {
                    txt_input.Text = txt_input.Text.Remove(txt_input.Text.Length - 2);

                    if (sender == btn_min)
                    {
                        txt_input.Text += "- "; selOp = OPs.Min; return;
                    }
                    if (sender == btn_sum)
                    {
                        txt_input.Text += "+ "; selOp = OPs.Sum; return;
                    }
                    if (sender == btn_mul)
                    {
                        txt_input.Text += "× "; selOp = OPs.Mul; return;
                    }
                    if (sender == btn_div)
                    {
                        txt_input.Text += "÷ "; selOp = OPs.Div; return;
                    }
                }

                // When the flag is set but the line does not end in an operator symbol, the press
                // is ignored.
                return;
            }

            // Starts an expression on the first operator, or after = has emptied the line: 5 + 3 =
            // then × continues from 8 with "8 × ", or from a number typed after the result.
            if (!fNum.HasValue || txt_input.Text == "")
            {
                fNum = Double.Parse(txt_output.Text);

                if (sender == btn_min) txt_input.Text += txt_output.Text + " - ";
                if (sender == btn_sum) txt_input.Text += txt_output.Text + " + ";
                if (sender == btn_mul) txt_input.Text += txt_output.Text + " × ";
                if (sender == btn_div) txt_input.Text += txt_output.Text + " ÷ ";
            }
            else
            {
                // After "%" or a unary key the line already shows the finished term, so it
                // restarts from the shown value: that result, or a number typed after it.
                if (selOp == OPs.Perc)
                {
                    txt_input.Text = "";
                    fNum = Double.Parse(txt_output.Text);
                }

                if (sender == btn_min) txt_input.Text += txt_output.Text + " - ";
                if (sender == btn_sum) txt_input.Text += txt_output.Text + " + ";
                if (sender == btn_mul) txt_input.Text += txt_output.Text + " × ";
                if (sender == btn_div) txt_input.Text += txt_output.Text + " ÷ ";

                // Evaluates strictly left to right with no precedence. After 2 + 3 ×, the display
                // shows 5, and then 4 = gives 20. With Perc no case matches, so the restarted
                // value simply becomes the left operand.
                switch (selOp)
                {
                    case OPs.Mul:
                        fNum *= Double.Parse(txt_output.Text);
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Min:
                        fNum -= Double.Parse(txt_output.Text);
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Sum:
                        fNum += Double.Parse(txt_output.Text);
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Div:
                        fNum /= Double.Parse(txt_output.Text);
                        txt_output.Text = fNum.ToString();
                        break;
                }
            }

            // The new operator becomes pending only after the old one has been applied above.
            if (sender == btn_min) selOp = OPs.Min;
            if (sender == btn_sum) selOp = OPs.Sum;
            if (sender == btn_mul) selOp = OPs.Mul;
            if (sender == btn_div) selOp = OPs.Div;

            // Makes the next digit start a new entry, and lets a second operator press swap this
            // one.
            clear = true;
        }

        private void btn_calc_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            // Without a left operand there is nothing to apply, so = does nothing.
            if (!fNum.HasValue) return;
            // Right after an operator or a previous =, the line is dropped and secNum keeps its
            // last value, so 5 + 3 = = gives 8 and then 11.
            if (clear) txt_input.Text = "";
            if (txt_input.Text != "") { secNum = Double.Parse(txt_output.Text); }
            // A number typed after a finished result is the new left operand of the repeated
            // operation: 5 + 3 = then 2 = gives 5.
            else if (!clear) { fNum = Double.Parse(txt_output.Text); }

            // With Perc no case matches, so a % or unary result stays shown unchanged.
            switch (selOp)
            {
                case OPs.Mul:
                    fNum *= secNum;
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Min:
                    fNum -= secNum;
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Sum:
                    fNum += secNum;
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Div:
                    fNum /= secNum;
                    txt_output.Text = fNum.ToString();
                    break;
            }
            // The emptied line sends the next operator through the first-operand branch, which
            // starts from the result.
            txt_input.Text = "";
            clear = true;
        }

        private void btn_Perc_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            // Needs a pending binary operator on a non-empty line; a second % in a row is ignored.
            if (!fNum.HasValue || txt_input.Text == "" || selOp == OPs.Perc) return;
            txt_input.Text += txt_output.Text + " % ";

            // The operand is read as a percentage of fNum: 200 × 10 % gives 20, 200 - 10 % gives
            // 180, 200 + 10 % gives 220, and 200 ÷ 50 % gives (200 / 50) × 100 = 400.
            switch (selOp)
            {
                case OPs.Mul:
                    fNum = (fNum.Value / 100) * Double.Parse(txt_output.Text);
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Min:
                    fNum = fNum.Value - ((fNum.Value / 100) * Double.Parse(txt_output.Text));
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Sum:
                    fNum = fNum.Value + ((fNum.Value / 100) * Double.Parse(txt_output.Text));
                    txt_output.Text = fNum.ToString();
                    break;
                case OPs.Div:
                    fNum = (fNum.Value / Double.Parse(txt_output.Text)) * 100;
                    txt_output.Text = fNum.ToString();
                    break;
            }

            // Marks the term as finished, so the next operator starts a new line from this result.
            selOp = OPs.Perc;
            clear = true;
        }

        private void btn_Rad_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            // Without a pending binary operator, the root replaces both the line and the left
            // operand, so pressing √ twice on 16 shows "√(4) " and 2, not a nested root.
            if (!fNum.HasValue || txt_input.Text == "" || selOp == OPs.Perc)
            {
                txt_input.Text = "√(" + txt_output.Text + ") ";

                fNum = Double.Parse(txt_output.Text);
                fNum = Math.Sqrt(fNum.Value);
                txt_output.Text = fNum.ToString();
            }
            else
            {
                // Otherwise the root of the entry is folded into the pending operator at once: 2 +
                // 9 √ shows 5 with the line "2 + √(9) ". A negative entry gives NaN.
                double temp = Math.Sqrt(Double.Parse(txt_output.Text));

                txt_input.Text += "√(" + txt_output.Text + ") ";

                switch (selOp)
                {
                    case OPs.Mul:
                        fNum *= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Min:
                        fNum -= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Sum:
                        fNum += temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Div:
                        fNum /= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                }
            }

            // As after %, the next operator restarts from the shown result.
            selOp = OPs.Perc;
            clear = true;
        }

        private void btn_X2_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);
           
            // Same pattern as the square root: on its own, 3 becomes "(3)^2 " and 9.
            if (!fNum.HasValue || txt_input.Text == "" || selOp == OPs.Perc)
            {
                txt_input.Text = "(" + txt_output.Text + ")^2 ";

                fNum = Double.Parse(txt_output.Text);
                fNum = Math.Pow(fNum.Value, 2);
                txt_output.Text = fNum.ToString();
            }
            else
            {
                // Folded into a pending operator: 3 × 4 x² gives 3 × 16 = 48.
                double temp = Math.Pow(Double.Parse(txt_output.Text), 2);

                txt_input.Text += "(" + txt_output.Text + ")^2 ";

                switch (selOp)
                {
                    case OPs.Mul:
                        fNum *= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Min:
                        fNum -= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Sum:
                        fNum += temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Div:
                        fNum /= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                }
            }

            selOp = OPs.Perc;
            clear = true;
        }

        private void btn_Rev_Click(object sender, RoutedEventArgs e)
        {
            ((Button)sender).BeginStoryboard(stb);

            if (!fNum.HasValue || txt_input.Text == "" || selOp == OPs.Perc)
            {
                // On its own, 4 becomes "1/(4) " and 0.25; an entry of 0 divides to infinity.
                txt_input.Text = "1/(" + txt_output.Text + ") ";

                fNum = Double.Parse(txt_output.Text);
                fNum = 1/fNum.Value;
                txt_output.Text = fNum.ToString();
            }
            else
            {
                // Folded into a pending operator: 10 ÷ 4 1/x gives 10 / 0.25 = 40.
                double temp = 1/Double.Parse(txt_output.Text);

                txt_input.Text += "1/(" + txt_output.Text + ") ";

                switch (selOp)
                {
                    case OPs.Mul:
                        fNum *= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Min:
                        fNum -= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Sum:
                        fNum += temp;
                        txt_output.Text = fNum.ToString();
                        break;
                    case OPs.Div:
                        fNum /= temp;
                        txt_output.Text = fNum.ToString();
                        break;
                }
            }

            selOp = OPs.Perc;
            clear = true;
        }

        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Each key passes the button the mouse path would send, since btn_Op_Click compares
            // the sender and numClick reads its caption; the null event args are never read.
            // Top-row and numpad digits reach the same buttons, while the point comes only from
            // the numpad.
            switch (e.Key)
            {
                case Key.Enter:
                    btn_calc_Click(btn_calc, null);
                    break;
                case Key.Back:
                    btn_back_Click(btn_back, null);
                    break;
                case Key.Delete:
                    btn_ce_Click(btn_ce, null);
                    break;
                case Key.Subtract:
                    btn_Op_Click(btn_min, null);
                    break;

                case Key.Add:
                    btn_Op_Click(btn_sum, null);
                    break;

                case Key.Multiply:
                    btn_Op_Click(btn_mul, null);
                    break;

                case Key.Divide:
                    btn_Op_Click(btn_div, null);
                    break;

                case Key.NumPad0:
                    numClick(b0, null);
                    break;

                case Key.NumPad1:
                    numClick(b1, null);
                    break;

                case Key.NumPad2:
                    numClick(b2, null);
                    break;

                case Key.NumPad3:
                    numClick(b3, null);
                    break;

                case Key.NumPad4:
                    numClick(b4, null);
                    break;

                case Key.NumPad5:
                    numClick(b5, null);
                    break;

                case Key.NumPad6:
                    numClick(b6, null);
                    break;

                case Key.NumPad7:
                    numClick(b7, null);
                    break;

                case Key.NumPad8:
                    numClick(b8, null);
                    break;

                case Key.NumPad9:
                    numClick(b9, null);
                    break;

                case Key.D0:
                    numClick(b0, null);
                    break;

                case Key.D1:
                    numClick(b1, null);
                    break;

                case Key.D2:
                    numClick(b2, null);
                    break;

                case Key.D3:
                    numClick(b3, null);
                    break;

                case Key.D4:
                    numClick(b4, null);
                    break;

                case Key.D5:
                    numClick(b5, null);
                    break;

                case Key.D6:
                    numClick(b6, null);
                    break;

                case Key.D7:
                    numClick(b7, null);
                    break;

                case Key.D8:
                    numClick(b8, null);
                    break;

                case Key.D9:
                    numClick(b9, null);
                    break;

                case Key.Decimal:
                    numClick(bDot, null);
                    break;
            }
        }

        private async void UserControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The focus call is queued at Background priority, so that it runs after the click has
            // been processed. It is tried once: a control that cannot take focus would never stop.
            if (!IsFocused)
                await System.Threading.Tasks.Task.Run(() =>
                            Dispatcher.Invoke(() => Focus(), DispatcherPriority.Background));
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Full opacity while the control has focus, and half when focus leaves, dimming it
            // while keys go elsewhere.
            Opacity = 1;
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            Opacity = 0.5;
        }

        private void btn_MC_Click(object sender, RoutedEventArgs e)
        {
            M = 0.0;
        }

        private void btn_MR_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the flag lets the next digit append to the recalled value: with M at 12, MR
            // then 3 shows "123".
            if (clear) clear = false;

            txt_output.Text = M.ToString();
        }

        private void btn_Mp_Click(object sender, RoutedEventArgs e)
        {
            // Adds the shown entry or result; pressing M+ twice on 5 leaves M at 10.
            M += Double.Parse(txt_output.Text);
        }

        private void btn_Mm_Click(object sender, RoutedEventArgs e)
        {
            // Subtracts the shown value the same way, so M+ on 5 then M- on 2 leaves 3.
            M -= Double.Parse(txt_output.Text);
        }
    }
}
