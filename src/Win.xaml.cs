/*
 * Code-behind for the application's main window. The constructor makes sure a config file exists
 * in the working directory, applies the culture, theme and stored background, and builds the
 * window's animations. A one-second DispatcherTimer updates the clock and, while the settings
 * tab's rg_back choice is 0, cycles numbered background images. Selecting a tab in tabmenu updates
 * the window title and shows or hides the extra FirstTab page tied to tab 6. The slide-out menu is
 * a three-state machine (Inside, Moving, Outside): button clicks start it and the animation's
 * Completed handler settles it, while a window hook turns horizontal wheel messages into line
 * scrolls on two public ScrollViewer fields when they are set.
 */
using PelriBex.Presentation.Controls;
using System;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using PelriBex.Presentation.Menus;
using System.IO;
using System.Windows.Interop;
using System.Net.NetworkInformation;
using DialogBox = PelriBex.Presentation.Controls.DialogBox;

namespace PelriBex.Presentation
{
    /// <summary>
    /// Interaction logic for Win.xaml
    /// </summary>
    public partial class Win : Window
    {
        public Win()
        {
            this.InitializeComponent();
            // Publishes this window's tab control through a static field, so code elsewhere can
            // reach it without a reference to the window.
            Win.tab = tabmenu;
            ((Win)System.Windows.Application.Current.MainWindow).Title = "صفحه اصلی";

            // A Pen setting of 0 gives black title text; any other value gives white.
            if (PelriBex.Properties.Settings.Default.Pen == 0)
                this.txt_Title.Foreground = new SolidColorBrush(Colors.Black);
            else
                this.txt_Title.Foreground = new SolidColorBrush(Colors.White);

            // With FirstBackgroundIndex at 1, this rebuilds the same path the field initializer
            // already holds.
            FirstBackground = string.Format("presentation/resources/images/back{0}.jpg", FirstBackgroundIndex);
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream
                                        ("PelriBex.Presentation.Resources.Config.app.config"))
            {
                var path = System.IO.Directory.GetCurrentDirectory();

                // The File.Exists check uses the full current-directory path and File.Create uses
                // a relative name, and both resolve to the same file. If the file is missing, it
                // is written from the embedded resource, a message is shown and the application
                // shuts down, so the next launch reads the new file.
                if (!File.Exists(path + @"/PelriBex.exe.config"))
                {
                    using (var fileStream = File.Create("PelriBex.exe.config"))
                    {
                        stream.CopyTo(fileStream);
                    }

                    // Opens a fresh resource stream and writes the file a second time, replacing
                    // the copy written just above.
                    using (Stream stream2 = Assembly.GetExecutingAssembly().GetManifestResourceStream
                                        ("PelriBex.Presentation.Resources.Config.app.config"))
                    {
                        using (var fileStream = File.Create("PelriBex.exe.config"))
                        {
                            stream2.CopyTo(fileStream);
                            new DialogBox(DialogBoxMode.OK, btn_headClose)
                                .ShowDialogBox("لطفا دوباره برنامه را اجرا کنید.");

                            // Pauses 400 ms before shutdown, after the dialog call has returned.
                            Thread.Sleep(400);
                            Application.Current.Shutdown();
                        }
                    }
                }

            }

            // errorhide is static, so this subscription covers every element that runs that
            // animation, not only this window.
            errorhide.Completed += Error_Hide_Completed;

            this.FontFamily = App.MainFont;

            // The culture is set before the date is formatted below, so txt_Date and the clock
            // text in Time_Tick use the Persian calendar and native digits on this UI thread.
            var culture = new Applications.Controllers.Utils.PersianCulture();
            culture.NumberFormat.DigitSubstitution = DigitShapes.NativeNational;
            Thread.CurrentThread.CurrentCulture = culture;

            try
            {
                string theme = "";
                theme = "presentation/resources/themes/theme1.xaml";
                PelriBex.Properties.Settings.Default.Skin = theme;
                // The Skin setting is only saved if loading the theme throws; the catch then adds
                // the same dictionary again and persists the path.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(theme, UriKind.Relative)
                });
            }
            catch
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"presentation/resources/themes/theme1.xaml",
                        UriKind.Relative)
                });
                PelriBex.Properties.Settings.Default.Skin = @"presentation/resources/themes/theme1.xaml";
                PelriBex.Properties.Settings.Default.Save();
            }

            try
            {
                BackGroundImage.ImageSource = null;
                // Takes the character just before the four-character extension and subtracts 48
                // ('0'). For example, "…/back3.jpg" yields '3', so 51 - 48 = 3, which selects
                // BackBrushes[1]. An index that falls outside BackBrushes throws and reaches the
                // catch below.
                int index = Properties.Settings.Default.BackGround[Properties.Settings.Default.BackGround.Length - 5] - 48;

                // Index 1 means the first bundled image, loaded by pack URI. Indexes from 2 up map
                // onto BackBrushes starting at its element 0.
                if (index == 1)
                {
                    ImageBrush src = new ImageBrush(new BitmapImage(new Uri(@"pack://application:,,,/" + FirstBackground, UriKind.Absolute)));
                    this.Background = src;
                }
                else
                {
                    this.Background = Presentation.Menus.Settings.BackBrushes[index - 2];
                }
            }
            catch
            {
                // Fallback for a malformed or out-of-range BackGround setting: shows back1 and
                // saves that path, so the next start succeeds.
                ImageBrush src = new ImageBrush(new BitmapImage(new Uri(@"pack://application:,,,/Presentation/Resources/Images/Back1.jpg",
                        UriKind.Absolute)));
                this.Background = src;
                Properties.Settings.Default.BackGround = @"presentation/resources/images/back1.jpg";
                Properties.Settings.Default.Save();
            }

            // Render priority and a one-second interval drive both the clock text and the
            // background rotation in Time_Tick.
            time = new DispatcherTimer(DispatcherPriority.Render);
            time.Interval = new TimeSpan(0, 0, 1);
            time.Tick += Time_Tick;
            time.Start();


            this.txt_Date.Text = DateTime.Now.ToLongDateString();

            moveout = new ThicknessAnimation();
            movein = new ThicknessAnimation();

            //Corner anims
            margCenter = new ThicknessAnimation();
            margCorner = new ThicknessAnimation();
            minimize = new DoubleAnimation();
            maximize = new DoubleAnimation();

            // BackEase with EaseInOut overshoots slightly at both ends of the menu slide.
            menuMoveAnim = new ThicknessAnimation()
            {
                EasingFunction = new BackEase()
                {
                    EasingMode = EasingMode.EaseInOut
                }
            };

            fade = new DoubleAnimation();
            appear = new DoubleAnimation();
            fade.To = 0.0;
            appear.From = 0.0;
            appear.To = 1;
            fade.From = 1;
            // The corner and size animations share a 300 ms duration. An AccelerationRatio of 1
            // makes them start slowly and finish fast.
            minimize.Duration = maximize.Duration = margCorner.Duration = margCenter.Duration =
                new Duration(TimeSpan.FromMilliseconds(300));
            fade.Duration = appear.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            minimize.AccelerationRatio = maximize.AccelerationRatio =
                margCorner.AccelerationRatio = margCenter.AccelerationRatio = 1;
            moveout.Duration = new Duration(TimeSpan.FromMilliseconds(140));
            movein.Duration = new Duration(TimeSpan.FromMilliseconds(140));

            moveout.AccelerationRatio = movein.AccelerationRatio = 1;
            // Hit testing on the menu and button layout is turned on only while ToolConvert.conv
            // is still null.
            if (Controls.Tools.ToolConvert.conv == null)
            {
                menuBorder.IsHitTestVisible = true;
                btnlyt.IsHitTestVisible = true;
            }

            margCorner.From = new Thickness(0.0);
            margCenter.To = new Thickness(0.0);

            // minimize runs 250 to 60 and maximize runs 60 to 250.
            minimize.From = 250.0;
            minimize.To = 60.0;


            maximize.To = 250.0;
            maximize.From = 60.0;

            // menuFade is cloned before Fade_Completed is attached below, so only fade itself
            // hides controlHolder when it finishes.
            menuFade = fade.Clone();
            this.menuMoveAnim.Duration = new Duration(TimeSpan.FromMilliseconds(450));
            this.menuMoveAnim.AccelerationRatio = 0;
            this.menuFade.AccelerationRatio = 0;
            // A DecelerationRatio of 1 with no acceleration makes the menu slide start fast and
            // settle slowly.
            this.menuMoveAnim.DecelerationRatio = 1;
            this.menuFade.DecelerationRatio = 1;

            fade.Completed += Fade_Completed;

            this.menuMoveAnim.Completed += Anim_Completed;

            // The network availability event can arrive off the UI thread, which is why
            // IsConnected is volatile.
            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
        }

        /// <summary>
        /// Runs after errorhide has brought brdErrors' opacity to 0, then hides it so it stops
        /// taking space and input. It does nothing if the selected tab is not the solve control.
        /// </summary>
        private void Error_Hide_Completed(object sender, EventArgs e)
        {
            if ((((TabItem)tabmenu.SelectedItem).Content) is PelriBex.Presentation.Menus.solveControl)
            {
                ((PelriBex.Presentation.Menus.solveControl)((TabItem)tabmenu.SelectedItem).Content).brdErrors.Visibility = Visibility.Hidden;
            }
        }

        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            IsConnected = e.IsAvailable;
        }

        /// <summary>
        /// Shared by every window. With From unset, it fades from the current opacity to 0 over 500
        /// ms. errorshow fades to 1 the same way.
        /// </summary>
        public static DoubleAnimation errorhide =
            new DoubleAnimation(0, new TimeSpan(0, 0, 0, 0, 500))
            { DecelerationRatio = 1.0 };

        public static DoubleAnimation errorshow =
            new DoubleAnimation(1, new TimeSpan(0, 0, 0, 0, 500))
            { DecelerationRatio = 1.0 };

        public static System.Windows.Controls.Grid control;

        public static System.Windows.Controls.TabControl tab;

        /// <summary>
        /// The menu starts tucked in. Moving blocks new clicks until Anim_Completed resolves the
        /// state again.
        /// </summary>
        States optionState = States.Inside;

        /// <summary>
        /// The first timer tick pushes this five minutes past construction time. Each background
        /// change then adds seven minutes to it.
        /// </summary>
        DateTime Delay = DateTime.Now;


        /// <summary>
        /// -1 marks that the rotation has not started yet. Time_Tick replaces it with
        /// FirstBackgroundIndex on its first tick.
        /// </summary>
        int counterBackground = -1;

        int FirstBackgroundIndex = 1;
        /// <summary>
        /// Used as the modulus of the rotation, so back images 1 through 9 are cycled.
        /// </summary>
        int MaximumBackgroundIndex = 10;
        string FirstBackground = @"presentation/resources/images/back1.jpg";

        /// <summary>
        /// AutoReset with an 80,000 ms interval fires every 80 seconds once Window_Loaded starts
        /// it.
        /// </summary>
        System.Timers.Timer Message = new System.Timers.Timer() { AutoReset = true, Interval = 80000 };

        public SecureString po = new SecureString();

        DateTime current = DateTime.Now;


        /// <summary>
        /// AutoReverse dims the brush to 0.5 over 0.6 s and returns it to 1, so one background
        /// change takes 1.2 s in total.
        /// </summary>
        DoubleAnimation ImageFadeOut = new DoubleAnimation()
        {
            From = 1,
            To = 0.5,
            Duration = new Duration(TimeSpan.FromSeconds(0.6)),
            AutoReverse = true
        };

        /// <summary>
        /// Starting at -1 ensures the first real selection always passes the inequality check in
        /// tabmenu_SelectionChanged.
        /// </summary>
        private int currentPage = -1;
        private bool firstLoading = true;

        DispatcherTimer time;

        DoubleAnimation menuFade;
        ThicknessAnimation moveout;
        ThicknessAnimation movein;

        ThicknessAnimation margCorner;
        ThicknessAnimation margCenter;
        ThicknessAnimation menuMoveAnim;

        DoubleAnimation minimize;
        DoubleAnimation maximize;
        DoubleAnimation appear;
        DoubleAnimation fade;

        private async void tabmenu_SelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // SelectionChanged is routed, so notifications can also come from selectors inside
                // the tabs. Comparing with currentPage makes a repeat for an unchanged index do
                // nothing.
                if (tabmenu.SelectedIndex != currentPage)
                {
                    currentPage = tabmenu.SelectedIndex;
                    // Tab 6 is the solve control. Its title comes from a static on solveControl,
                    // and it reveals btn_tabJire and FirstTab's second item.
                    if (currentPage == 6)
                    {
                        try
                        {
                            ((Win)System.Windows.Application.Current.MainWindow).Title = Menus.solveControl.Title;
                            btn_tabJire.Visibility = Visibility.Visible;
                            ((TabItem)FirstTab.Items[1]).Visibility = Visibility.Visible;
                            // The first visit to tab 6 skips NeedsDataGridLoad. Each later visit
                            // calls it.
                            if (firstLoading)
                            {
                                firstLoading = false;
                            }
                            else
                            {
                                ((solveControl)((TabItem)tabmenu.Items[6]).Content).NeedsDataGridLoad();
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            ((Win)System.Windows.Application.Current.MainWindow).Title = ((PelriBex.Presentation.Controls.OutlinedTextBlock)((TabItem)tabmenu.SelectedItem).Header).Text;
                            // Tab 7 reloads its report data. The list's selected index is saved
                            // first and restored afterwards, because loadData may reset it.
                            if (currentPage == 7)
                            {
                                int index = ((Reports)((TabItem)tabmenu.Items[7]).Content).lsv_res.SelectedIndex;
                                ((Reports)((TabItem)tabmenu.Items[7]).Content).loadData();
                                ((Reports)((TabItem)tabmenu.Items[7]).Content).lsv_res.SelectedIndex = index;
                            }
                            if ((((Win)Application.Current.MainWindow).btn_tabJire) != null)
                            {
                                // Leaving tab 6 hides its extra button and page and moves FirstTab
                                // back to item 0, so the hidden page is never left selected.
                                btn_tabJire.Visibility = Visibility.Hidden;
                                ((TabItem)FirstTab.Items[1]).Visibility = Visibility.Hidden;
                                ((TabItem)FirstTab.Items[0]).IsSelected = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch { }
        }

        private bool lbiskl = false;

        private bool firstTime;

        private void Time_Tick(object sender, EventArgs e)
        {
            // Counts seconds from 0 to 1799, wrapping every 30 minutes.
            counter_2++;
            if (counter_2 == 1800)
            {
                counter_2 = 0;
            }


            if (counterBackground == -1)
            {
                Delay = Delay.AddMinutes(5);
                counterBackground = FirstBackgroundIndex;
            }

            if (((Menus.Settings)((TabItem)tabmenu.Items[1]).Content) != null &&
                ((Menus.Settings)((TabItem)tabmenu.Items[1]).Content).rg_back.SelectedIndex == 0 && DateTime.Now > Delay)
            {
                // Advances the image number and wraps 9 to 1. For example, (9 + 1) % 10 = 0, which
                // is replaced by 1, so the cycle runs 2, 3, …, 9, 1. Each step waits for Delay and
                // then adds seven minutes to it.
                counterBackground = (counterBackground + 1) % MaximumBackgroundIndex;

                if (counterBackground == 0)
                {
                    counterBackground = FirstBackgroundIndex;
                }
                SetBackground(counterBackground);

                Delay = Delay.AddMinutes(7);
            }

            txt_CLock.Text = DateTime.Now.ToLongTimeString();
            // Puts hour, minute and second on three lines, with the spaces offsetting the first
            // and last lines.
            txt_GTime.Text = DateTime.Now.Hour.ToString() + "   \n" + DateTime.Now.Minute.ToString() + "\n   " + DateTime.Now.Second.ToString();
        }

        private void SetBackground(int counterBackground)
        {
            // Builds a pack URI for back{n}.jpg from the application's resources. The new brush
            // replaces the window background and then plays ImageFadeOut once.
            ImageBrush src = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/" +
                                  string.Format(@"presentation/resources/images/back{0}.jpg", counterBackground),
                                                                                              UriKind.Absolute)));
            this.Background = src;

            src.BeginAnimation(Brush.OpacityProperty, ImageFadeOut);
        }

        public void ShowMe(string s)
        {
            ShowMeMessage = s;

            // Only a message containing this token brings the window forward. It restores a
            // minimized window, then sets Topmost to true and back to its old value to raise it
            // without leaving it pinned on top.
            if (s.Contains("SHOWToyoor"))
            {
                if (this.WindowState == WindowState.Minimized)
                    this.WindowState = WindowState.Normal;

                var c = Window.Topmost;
                Window.Topmost = true;
                Window.Topmost = c;
            }
        }

        int counter;

        int counter_2;

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this) as HwndSource;

            // Picks the hook by pointer size: IntPtr.Size 4 means a 32-bit process. Each variant
            // reads the wheel delta from wParam in its own way.
            if (IntPtr.Size == 4)
            {
                source.AddHook(new HwndSourceHook(WndProc32));
            }
            else
            {
                source.AddHook(new HwndSourceHook(WndProc64));
            }

            // Seeds IsConnected once at load. The NetworkAvailabilityChanged handler keeps it
            // current afterwards.
            IsConnected = NetworkInterface.GetIsNetworkAvailable();
            Message.Start();
        }

        public volatile bool IsConnected = false;

        private IntPtr WndProc32(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 0x020E is WM_MOUSEHWHEEL. The high word of wParam is the signed tilt delta, in
            // multiples of 120.
            if (msg == 0x020E)
            {
                // In a 32-bit process, ToInt64 sign-extends wParam, so the arithmetic shift leaves
                // a negative number for a leftward tilt.
                if (wParam.ToInt64() >> 16 < 0) //-120 OR 120
                {
                    if (HorizontalScroll != null)
                        HorizontalScroll.LineLeft();

                    if (HorizontalScrollRotated != null)
                        HorizontalScrollRotated.LineUp();


                }
                else
                {
                    if (HorizontalScroll != null)
                        HorizontalScroll.LineRight();

                    if (HorizontalScrollRotated != null)
                        HorizontalScrollRotated.LineDown();
                }
            }
            // handled is never set, so the message still reaches the window's normal processing
            // after the scroll.
            return IntPtr.Zero;
        }

        private IntPtr WndProc64(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x020E)
            {
                // The delta is the signed high word of the low 32 bits; unsigned, -120 would read
                // as 65416.
                if ((short)(wParam.ToInt64() >> 16) < 0) //-120 OR 120
                {
                    if (HorizontalScroll != null)
                        HorizontalScroll.LineLeft();

                    if (HorizontalScrollRotated != null)
                        HorizontalScrollRotated.LineUp();


                }
                else
                {
                    if (HorizontalScroll != null)
                        HorizontalScroll.LineRight();

                    if (HorizontalScrollRotated != null)
                        HorizontalScrollRotated.LineDown();
                }
            }
            return IntPtr.Zero;
        }

        public ScrollViewer HorizontalScroll;
        public ScrollViewer HorizontalScrollRotated;

        private void btn_Settings_Click(object sender, RoutedEventArgs e)
        {
            // Inside slides the menu from left margin 50 to -200, and Outside reverses it. While
            // the state is Moving, From and To stay as they are and the click is ignored.
            switch (optionState)
            {
                case States.Inside:
                    this.menuMoveAnim.From = new Thickness(50, 0, 0, 0);
                    this.menuMoveAnim.To = new Thickness(-200, 0, 0, 0);
                    break;
                case States.Outside:
                    this.menuMoveAnim.To = new Thickness(50, 0, 0, 0);
                    this.menuMoveAnim.From = new Thickness(-200, 0, 0, 0);
                    break;
                default:
                    break;
            }
            if (optionState != States.Moving)
            {
                optionState = States.Moving;
                this.menuGrid.BeginAnimation(Border.MarginProperty, menuMoveAnim);
            }
        }

        private void Fade_Completed(object sender, EventArgs e)
        {
            this.controlHolder.Visibility = Visibility.Hidden;
        }

        private void Anim_Completed(Object sender, EventArgs e)
        {
            // The animation holds its final value, so Margin reads 50 or -200 here and decides the
            // resting state.
            if (menuGrid.Margin.Left == 50)
            {
                optionState = States.Inside;
            }
            else
                optionState = States.Outside;
        }

        private void TextBlock_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            // Hides the Errors button whenever the title differs from the one literal compared
            // here.
            if (txt_Title.Text != "حل جیره")
                Errors.Visibility = Visibility.Hidden;
        }

        private string showMeMessage;

        private string ShowMeMessage
        {
            get { return showMeMessage; }
            set
            {
                showMeMessage = value;
                showMeMessage.Contains("SHOWToyoor");
            }
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Text = Properties.Settings.Default.Notes;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            PelriBex.Properties.Settings.Default.Notes = (sender as TextBox).Text;

            PelriBex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The focus request is made once on the dispatcher at Background priority, after the
        /// selected tab's content is loaded and shown. A retry loop there would run on the UI
        /// thread without yielding and freeze it whenever the calculator cannot take focus.
        /// </summary>
        private async void TabItem_Selected(object sender, RoutedEventArgs e)
        {
            // Task.Run moves to a pool thread, and Dispatcher.Invoke blocks that thread until the
            // focus call has run on the UI thread at Background priority. The selected tab's
            // content is expected to be a ToolCalc.
            await Task.Run(new Action(() =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    ((Controls.Tools.ToolCalc)(sender as TabItem).Content).Focus();
                }), DispatcherPriority.Background);
            }));
        }

        public void btn_tabMini_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same menu toggle as btn_Settings_Click. A page is chosen only when the
            // toggle actually starts, so clicks made during a slide neither move the menu nor
            // switch pages.
            switch (optionState)
            {
                case States.Inside:
                    this.menuMoveAnim.From = new Thickness(50, 0, 0, 0);
                    this.menuMoveAnim.To = new Thickness(-200, 0, 0, 0);
                    break;
                case States.Outside:
                    this.menuMoveAnim.To = new Thickness(50, 0, 0, 0);
                    this.menuMoveAnim.From = new Thickness(-200, 0, 0, 0);
                    break;
                default:
                    break;
            }
            if (optionState != States.Moving)
            {
                optionState = States.Moving;
                this.menuGrid.BeginAnimation(Border.MarginProperty, menuMoveAnim);

                // Each button maps to a fixed page: the first five to SecondTab indexes 0–4, and
                // btn_tabMessage and btn_tabJire to FirstTab indexes 0 and 1.
                if (sender == btn_tabDev)
                    SecondTab.SelectedIndex = 0;
                else if (sender == btn_tabCalc)
                    SecondTab.SelectedIndex = 1;

                else if (sender == btn_tabText)
                    SecondTab.SelectedIndex = 2;

                else if (sender == btn_tabConvert)
                    SecondTab.SelectedIndex = 3;

                else if (sender == btn_tabDic)
                    SecondTab.SelectedIndex = 4;

                else if (sender == btn_tabMessage)
                    FirstTab.SelectedIndex = 0;

                else if (sender == btn_tabJire)
                {
                    FirstTab.SelectedIndex = 1;
                }
            }
        }

        private void btn_headClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing is refused while the solve control's btn_prev2 is disabled. If the
                // lookup or cast throws, the catch ignores it and the window closes.
                if (!((Menus.solveControl)((TabItem)tabmenu.Items[6]).Content).btn_prev2.IsEnabled)
                {
                    new DialogBox(DialogBoxMode.TimerMessage, btn_headClose, new Point(120, 0))
                        .ShowDialogBox("لطفا تا زمان محاسبه قیمت حاشیه\u200Cای شکیبا باشید.");
                    return;
                }
            }
            catch { }

            this.Close();
        }

        private void btn_headMax_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between maximized and normal. A minimized window is left unchanged.
            if (this.WindowState == WindowState.Maximized)
                SystemCommands.RestoreWindow(this);
            else if (this.WindowState == WindowState.Normal)
                SystemCommands.MaximizeWindow(this);
        }

        private void btn_headMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void btn_headLock_Click(object sender, RoutedEventArgs e)
        {
        }

        private void txt_User_Loaded(object sender, RoutedEventArgs e)
        {
            txt_User.Text = Properties.Settings.Default.Name;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Errors_Click(object sender, RoutedEventArgs e)
        {

            // Compares the visibility's name. If visible, it fades out, and Error_Hide_Completed
            // then hides the border. Otherwise it makes the border visible before fading it in, so
            // the fade can be seen.
            if (((Menus.solveControl)((TabItem)tabmenu.SelectedItem).Content).brdErrors.Visibility.ToString() == "Visible")
            {
                ((Menus.solveControl)((TabItem)tabmenu.SelectedItem).Content).brdErrors.BeginAnimation(UIElement.OpacityProperty, errorhide);
            }
            else
            {
                ((Menus.solveControl)((TabItem)tabmenu.SelectedItem).Content).brdErrors.Visibility = Visibility.Visible;
                ((Menus.solveControl)((TabItem)tabmenu.SelectedItem).Content).brdErrors.BeginAnimation(UIElement.OpacityProperty, errorshow);
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                // Maximized uses a border thickness of 7, and other states use 1. The button icon
                // is switched to the resource for the opposite action.
                this.BorderThickness = new Thickness(7);
                btn_headMax.Content = this.Window.FindResource("Normal");
            }
            else
            {
                this.BorderThickness = new Thickness(1);
                btn_headMax.Content = this.Window.FindResource("FullScreen");
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window while the left button is held, which lets this border act
            // as the title bar.
            this.DragMove();
        }

        /// <summary>
        /// Explicit values fix each member's number at 0 to 3 for casts to and from int.
        /// </summary>
        private enum ChosenMenus
        {
            MainMenu = 0,
            Solve = 1,
            Needs = 2,
            Nutritions = 3
        }
    }
}
