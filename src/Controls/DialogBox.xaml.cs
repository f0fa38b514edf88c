/*
 * Shows a message in a window placed next to a given element or point. Yes, No, Cancel and OK
 * buttons are shown or hidden according to a DialogBoxMode. Entry and exit are margin animations
 * on mainborder: anim slides it in when the window loads, and anim2 slides it out and then closes
 * the window. Every button and every close request goes through anim2, because Window_Closing
 * cancels closing until Anim2_Completed has set animated. ShowDialogBox blocks for modal modes and
 * returns the chosen DialogBoxResult, while a TimerMessage is shown without blocking and slides
 * itself out after MessagedelayTime.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for DialogBox.xaml
    /// </summary>
    public partial class DialogBox : Window
    {
        /// <summary>
        /// Set only by Anim2_Completed; until then Window_Closing turns any close into the exit
        /// animation.
        /// </summary>
        bool animated = false;
        DialogBoxMode mode;
        /// <summary>
        /// Entry animation: 1,500,000 ticks is 0.15 s, bringing mainborder's margin to 10 on every
        /// side and slowing down all the way to the end.
        /// </summary>
        ThicknessAnimation anim = new ThicknessAnimation(new Thickness(10), new TimeSpan(1500000))
        {
            DecelerationRatio = 1
        };
        /// <summary>
        /// Exit animation, also 0.15 s and speeding up throughout: the top margin grows to 121 and
        /// the bottom drops to -101, so mainborder moves down by 111 units from its entry position
        /// while keeping its height.
        /// </summary>
        ThicknessAnimation anim2 = new ThicknessAnimation(new Thickness(10, 121, 10, -101), new TimeSpan(1500000))
        {
            AccelerationRatio = 1
        };
        /// <summary>
        /// Default answer, kept when the window closes without any button being pressed.
        /// </summary>
        DialogBoxResult result = DialogBoxResult.Cancel;
        /// <summary>
        /// Pause before a TimerMessage slides out: 10,000,000 ticks is 1 s. It is read only when
        /// anim finishes, so it can still be changed after construction until then.
        /// </summary>
        public TimeSpan MessagedelayTime = new TimeSpan(10000000);
        /// <summary>
        /// Places the window near VisualForPos, using that element's top-left corner within its
        /// parent window, moved 130 left and 115 up. Example: an element at (400, 300) in a
        /// non-maximized main window at (100, 50) gives Left 370 and Top 235.
        /// </summary>
        public DialogBox(DialogBoxMode Mode, Visual VisualForPos)
        {
            InitializeComponent();
            FontFamily = App.MainFont;
            FlowDirection = FlowDirection.LeftToRight;
            Topmost = true;
            anim2.Completed += Anim2_Completed;
            mode = Mode;
            // Buttons are hidden rather than collapsed, so the visible ones keep their layout
            // places. Only TimerMessage hooks Anim_Completed, which starts the delayed exit.
            switch (mode)
            {
                case DialogBoxMode.YesNo:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.YesNoCancel:
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.OK:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.TimerMessage:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    anim.Completed += Anim_Completed;
                    break;
            }

            // When VisualForPos has no Window above it, the fixed point (500, 500) is used
            // instead.
            Window BaseWindow = FindParent<Window>(VisualForPos);
            Point p;

            if (BaseWindow != null)
            {
                p = VisualForPos.TransformToAncestor(BaseWindow)
                                      .Transform(new Point(0, 0));
            }
            else
            {
                p = new Point(500, 500);
            }

            // Outside the maximized state the main window's Left and Top are added, shifting the
            // window-relative point by the main window's screen position; when maximized they are
            // not added.
            if (Application.Current.MainWindow.WindowState != WindowState.Maximized)
            {
                Left = p.X - 130 + Application.Current.MainWindow.Left;
                Top = p.Y - 115 + Application.Current.MainWindow.Top;
            }
            else
            {
                Left = p.X - 130;
                Top = p.Y - 115;
            }
        }
        /// <summary>
        /// Same placement as the first constructor, then shifted by Diffrence. For example, a
        /// Diffrence of (20, -10) moves the dialog 20 right and 10 up.
        /// </summary>
        public DialogBox(DialogBoxMode Mode, Visual VisualForPos, Point Diffrence)
        {
            InitializeComponent();
            FontFamily = App.MainFont;
            FlowDirection = FlowDirection.LeftToRight;
            Topmost = true;
            anim2.Completed += Anim2_Completed;
            mode = Mode;
            switch (mode)
            {
                case DialogBoxMode.YesNo:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.YesNoCancel:
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.OK:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.TimerMessage:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    anim.Completed += Anim_Completed;
                    break;
            }

            Window BaseWindow = FindParent<Window>(VisualForPos);
            Point p;

            if (BaseWindow != null)
            {
                p = VisualForPos.TransformToAncestor(BaseWindow)
                                      .Transform(new Point(0, 0));
            }
            else
            {
                p = new Point(500, 500);
            }

            if (Application.Current.MainWindow.WindowState != WindowState.Maximized)
            {
                Left = p.X - 130 + Application.Current.MainWindow.Left + Diffrence.X;
                Top = p.Y - 115 + Application.Current.MainWindow.Top + Diffrence.Y;
            }
            else
            {
                Left = p.X - 130 + Diffrence.X;
                Top = p.Y - 115 + Diffrence.Y;
            }
        }
        /// <summary>
        /// Takes a screen point directly: Left is pos.X less 30 and Top is pos.Y. Unlike the other
        /// constructors, it does not set Topmost or FlowDirection here.
        /// </summary>
        public DialogBox(DialogBoxMode Mode, Point pos)
        {
            InitializeComponent();
            FontFamily = App.MainFont;
            anim2.Completed += Anim2_Completed;
            mode = Mode;
            switch (mode)
            {
                case DialogBoxMode.YesNo:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.YesNoCancel:
                    btn_ok.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.OK:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    break;

                case DialogBoxMode.TimerMessage:
                    btn_cancel.Visibility = Visibility.Hidden;
                    btn_yes.Visibility = Visibility.Hidden;
                    btn_no.Visibility = Visibility.Hidden;
                    btn_ok.Visibility = Visibility.Hidden;
                    anim.Completed += Anim_Completed;
                    break;
            }

            Left = pos.X - 30;
            Top = pos.Y;
        }
        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the first ancestor of type T,
        /// or null once the root is passed. The starting element itself is never returned.
        /// </summary>
        static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = System.Windows.Media.VisualTreeHelper.GetParent(child);

            T parent = parentObject as T;
            if (parent != null)
                return parent;

            if (parentObject == null)
                return null;
            else
                return FindParent<T>(parentObject);
        }
        /// <summary>
        /// TimerMessage only: once the entry slide ends, this starts the exit slide with BeginTime
        /// set to MessagedelayTime, so the message stays visible for that long. Unhooking keeps it
        /// from firing again.
        /// </summary>
        void Anim_Completed(object sender, EventArgs e)
        {
            anim.Completed -= Anim_Completed;
            anim2.BeginTime = MessagedelayTime;
            mainborder.BeginAnimation(MarginProperty, anim2);
        }
        /// <summary>
        /// ShowDialog blocks until the window has closed, so result then holds the button pressed.
        /// Show returns at once, before any button can run, so a TimerMessage returns Cancel.
        /// </summary>
        public DialogBoxResult ShowDialogBox(string Message)
        {
            this.Message.Text = Message;
            if (mode != DialogBoxMode.TimerMessage)
                ShowDialog();
            else
                Show();
            return result;
        }
        /// <summary>
        /// Sets animated before Close so that Window_Closing lets this close through instead of
        /// starting the slide again.
        /// </summary>
        void Anim2_Completed(object sender, EventArgs e)
        {
            anim2.Completed -= Anim2_Completed;
            animated = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mainborder.BeginAnimation(MarginProperty, anim);
        }

        /// <summary>
        /// A close from any source other than Anim2_Completed is cancelled and replaced by the exit
        /// slide, which closes the window when it ends.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!animated)
            {
                e.Cancel = true;
                mainborder.BeginAnimation(MarginProperty, anim2);
            }
        }

        /// <summary>
        /// Each button stores its answer first and then starts the exit slide; the window closes
        /// only when that slide completes.
        /// </summary>
        private void btn_yes_Click(object sender, RoutedEventArgs e)
        {
            result = DialogBoxResult.Yes;
            mainborder.BeginAnimation(MarginProperty, anim2);
        }

        private void btn_no_Click(object sender, RoutedEventArgs e)
        {
            result = DialogBoxResult.No;
            mainborder.BeginAnimation(MarginProperty, anim2);
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            result = DialogBoxResult.Cancel;
            mainborder.BeginAnimation(MarginProperty, anim2);
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            result = DialogBoxResult.OK;
            mainborder.BeginAnimation(MarginProperty, anim2);
        }
    }

    public enum DialogBoxResult
    {
        Yes,
        No,
        Cancel,
        OK
    }

    /// <summary>
    /// TimerMessage shows no buttons and closes itself; each other mode names the buttons left
    /// visible.
    /// </summary>
    public enum DialogBoxMode
    {
        YesNo,
        YesNoCancel,
        TimerMessage,
        OK
    }
}
