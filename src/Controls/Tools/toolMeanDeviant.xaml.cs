/*
 * Computes the mean and the population standard deviation of numbers typed one per line. The
 * PreviewTextInput filter blocks any keystroke that would leave a line longer than 9 characters,
 * unparsable, negative or above 100000. The calculate button cleans up the text, parses each line
 * and writes both results.
 */
using PelriBex.Domain;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class toolMeanDeviant : UserControl
    {
        #region - CTOR -
        public toolMeanDeviant()
        {
            InitializeComponent();
            ((TextBox)txt_list.Content).AcceptsReturn = true;
            ((TextBox)txt_list.Content).TextWrapping = TextWrapping.NoWrap;
            ((TextBox)txt_list.Content).FlowDirection = FlowDirection.LeftToRight;
            ((TextBox)txt_list.Content).TextAlignment = TextAlignment.Center;
            ((TextBox)txt_list.Content).PreviewTextInput += ToolMeanDeviant_PreviewTextInput;
        }
        private void ToolMeanDeviant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text == " ")
            {
                e.Handled = true;
            }

            // Builds the text as it would look once this input replaces the selection, then checks
            // each nonempty line. Example: typing 1 at the end of 99999 gives 999991, which is
            // above 100000, so the keystroke is blocked.
            string[] lines = ((TextBox)sender).Text.Remove(((TextBox)sender).SelectionStart, ((TextBox)sender).SelectionLength).Insert(((TextBox)sender).SelectionStart, e.Text).Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++)
            {
                double temp;
                // Any failing line blocks the whole keystroke, even if it is not the line being
                // edited.
                if (lines[i].Length > 9)
                {
                    e.Handled = true;
                    return;
                }
                if (!double.TryParse(lines[i], out temp))
                {
                    e.Handled = true;
                    return;
                }

                if (temp > 100000)
                {
                    e.Handled = true;
                    return;
                }
                else if (temp < 0)
                {
                    e.Handled = true;
                    return;
                }
            }
        }
        #endregion
        #region - EVENTS -
        private void btn_calc_Click(object sender, RoutedEventArgs e)
        {
            if (txt_list.Text.Length == 0)
                return;

            // The thread only queues the work back onto the UI thread at ApplicationIdle priority
            // and waits for it to finish. The calculation itself runs on the UI thread, which it
            // needs in order to read and rewrite txt_list.
            new Thread(() =>
            {
                this.Dispatcher.Invoke(() =>
               {
                   // Trailing line breaks are stripped and doubled CRLF pairs are collapsed to
                   // one. These writes change the text the user sees.
                   while (txt_list.Text.Length > 0 && (txt_list.Text[txt_list.Text.Length - 1] == '\n' || txt_list.Text[txt_list.Text.Length - 1] == '\r'))
                   {
                       txt_list.Text = txt_list.Text.Remove(txt_list.Text.Length - 1);
                   }
                   while (txt_list.Text.Contains("\r\n\r\n"))
                   {
                       // Removing 2 characters at the match drops one CRLF from each doubled pair.
                       // This repeats until no doubled pair is left.
                       txt_list.Text = txt_list.Text.Remove(txt_list.Text.IndexOf("\r\n\r\n"), 2);
                   }

                   // Splitting on both \r and \n leaves an empty entry inside each CRLF. Those
                   // entries, and any blank lines, are removed next.
                   var entries = txt_list.Text.Split(new char[] { '\n', '\r' }).ToList();
                   while (entries.Remove("")) ;
                   // Only line breaks were entered: there is nothing to average.
                   if (entries.Count == 0)
                       return;

                   // n is a double, so the divisions below are floating point.
                   double[] arr = new double[entries.Count];
                   double n = entries.Count;

                   for (int i = 0; i < n; i++)
                   {
                       // Pasted text skips the input filter, so an entry may still not be a number.
                       if (!double.TryParse(entries[i], out arr[i]))
                       {
                           // The dialog is shown and calculation stops at the first entry that
                           // fails to parse, leaving both result fields as they were.
                           new DialogBox(DialogBoxMode.OK, txt_list).ShowDialogBox("هر خط باید یک عدد باشد.");
                           return;
                       }
                   }

                   double x = 0;
                   double s = 0;
                   for (int i = 0; i < n; i++)
                   {
                       s += arr[i];
                   }
                   x = s / n;
                   txt_mian.Text = x.ToString();


                   s = 0;
                   for (int i = 0; i < arr.Length; i++)
                   {
                       s += (arr[i] - x) * (arr[i] - x);
                   }

                   // Dividing by n rather than n - 1 gives the population deviation. Example: 2,
                   // 4, 4, 4, 5, 5, 7 and 9 have mean 5 and squared deviations summing to 32, so
                   // the result is sqrt(32 / 8) = 2.
                   txt_enheraf.Text = Math.Sqrt(s / n).ToString();
               }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }).Start();
        }
        #endregion
    }
}
