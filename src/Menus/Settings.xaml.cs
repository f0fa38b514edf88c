/*
 * A settings panel that reads the saved application settings to fill its text boxes and choice
 * lists, then writes each later change back to Properties.Settings.Default and saves it at once.
 * The constructor sets every initial selection before it attaches the selection handlers. Changing
 * the background asks for confirmation, saves, and restarts the program. Changing the theme swaps
 * the application's merged resource dictionaries, while changing the flow direction affects only
 * the main window. The lock buttons slide controls with margin animations that btn_cancel_Click
 * exactly reverses, and two file pickers store a logo and a PDF background image path.
 */
using PelriBex.Presentation.Controls;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;


namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : UserControl
    {
        /// <summary>
        /// Colour brushes for the non-image background choices, indexed by rg_back.SelectedIndex -
        /// 1, so choice 1 (the second item) uses element 0; it holds a single opaque solid brush.
        /// </summary>
        public static Brush[] BackBrushes = new Brush[] { new SolidColorBrush(Color.FromArgb(255, 232, 230, 231)) };
        /// <summary>
        /// The main window, captured when the control is constructed; the cast throws
        /// InvalidCastException if the main window is not a Win.
        /// </summary>
        Win shellWindow = (Win)Application.Current.MainWindow;
        public Settings()
        {
            InitializeComponent();
            // The stored Logo equal to this built-in resource path means no custom logo, so the
            // text box is left as it is in that case.
            if (!Properties.Settings.Default.Logo.Equals("Presentation/Resources/Images/Logo.png"))
            {
                txt_logo.Text = Properties.Settings.Default.Logo;
            }
            txt_back.Text = Properties.Settings.Default.PdfBack;
            // rg_resOp gets three plain string options and starts on the first; nothing in this
            // class reads its selection back.
            rg_resOp.Add("با تغییر نام ذخیره شود");
            rg_resOp.Add("جایگزین جیره قدیمی شود");
            rg_resOp.Add("جیره جدید ذخیره نشود");
            rg_resOp.SelectedIndex = 0;
            rg_flow.SetItems(
                new DM_Popup() { Header = "سمت راست", IsChecked = true },
                new DM_Popup() { Header = "سمت چپ" });
            rg_theme.SetItems(
                new DM_Popup() { Header = "پوسته", IsChecked = true },
                new DM_Popup() { Header = "پوسته 1" },
                new DM_Popup() { Header = "پوسته 2" },
                new DM_Popup() { Header = "پوسته 3" },
                new DM_Popup() { Header = "پوسته 4" },
                new DM_Popup() { Header = "پوسته 5" },
                new DM_Popup() { Header = "پوسته 6" },
                new DM_Popup() { Header = "پوسته 7" },
                new DM_Popup() { Header = "پوسته 8" },
                new DM_Popup() { Header = "پوسته 9" },
                new DM_Popup() { Header = "پوسته 10" },
                new DM_Popup() { Header = "پوسته 11" });
            // The theme list is filled and later given a selection from the saved Skin, but it is
            // disabled, so the user cannot change it here.
            rg_theme.IsEnabled = false;
            rg_back.Add(new DM_Popup() { Header = "تصویر" });
            rg_back.Add(new DM_Popup() { Header = "رنگ" });
            try
            {
                // BackGround holds a path such as "presentation/resources/images/back2.jpg"; its
                // first digit run "2" gives n = 2, which selects index 1 (colour), while n = 1
                // selects index 0 (image).
                var n = int.Parse(ExtractNumber(Properties.Settings.Default.BackGround));
                if (n == 1)
                {
                    rg_back.SelectedIndex = 0;
                }
                else
                {
                    rg_back.SelectedIndex = 1;
                }
                // Skin holds a theme path written by rg_theme_SelectionChanged, e.g.
                // ".../theme3.xaml" gives c = 3 and index 2, the same index that wrote that path.
                var c = int.Parse(ExtractNumber(Properties.Settings.Default.Skin));
                rg_theme.SelectedIndex = c - 1;
            }
            catch
            {
                // ExtractNumber returns null when a setting has no digits, and int.Parse then
                // throws, as it does for a digit run too large for int, so both lists fall back to
                // their first item.
                rg_back.SelectedIndex = 0;
                rg_theme.SelectedIndex = 0;
            }
            txt_Version.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Flow direction is not read from settings; the list mirrors whatever direction the
            // main window currently has.
            if (Application.Current.MainWindow.FlowDirection == FlowDirection.RightToLeft)
            {
                rg_flow.SelectedIndex = 0;
            }
            else
            {
                rg_flow.SelectedIndex = 1;
            }
            // The handlers are attached only after all initial SelectedIndex assignments, so
            // filling the form does not trigger the restart prompt, a theme reload or a settings
            // save.
            rg_theme.SelectionChanged += rg_theme_SelectionChanged;
            rg_flow.SelectionChanged += rg_flow_SelectionChanged;
            rg_back.SelectionChanged += Rg_back_SelectionChanged;
        }

        /// <summary>
        /// Returns the first run of decimal digits in input as text, e.g. "back12.jpg" gives "12",
        /// or null when there is none; callers parse the result and rely on the exception for the
        /// no-digit case.
        /// </summary>
        private string ExtractNumber(string input)
        {
            var match = Regex.Match(input, @"\d+");
            if (!match.Success)
            {
                // اگر ورودی عدد نداشته باشد
                return null;
            }
            return match.Value;
        }

        private void Rg_back_SelectionChanged(object sender, EventArgs e)
        {
            // The change is applied only when the yes/no dialog, anchored on the list that raised
            // the event, returns 0.
            if ((int) new DialogBox(DialogBoxMode.YesNo, (RadioPopup)sender, new Point(0, 150)).ShowDialogBox("برنامه دوباره اجرا می‌شود. آیا مطمئنید؟") == 0)
            {
                // The stored path number is the new index plus one, so index 0 stores back1.jpg
                // and index 1 stores back2.jpg, the form the constructor parses on the next start.
                Properties.Settings.Default.BackGround = "presentation/resources/images/back" + (rg_back.SelectedIndex + 1).ToString() + ".jpg";
                if (rg_back.SelectedIndex == 0)
                {
                    ImageBrush ib = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/presentation/resources/images/back1.jpg", UriKind.Absolute)));
                    shellWindow.Background = ib;
                    // The image background also sets the Pen setting to 3.8, while the colour
                    // background sets it to 0; both are saved together with BackGround.
                    Properties.Settings.Default.Pen = 3.8f;
                }
                else
                {
                    // With two items, this branch runs only for index 1 and so uses
                    // BackBrushes[0].
                    shellWindow.Background = BackBrushes[rg_back.SelectedIndex - 1];
                    Properties.Settings.Default.Pen = 0f;
                }
                // Settings are saved before the restart so that the new process reads the updated
                // BackGround and Pen values.
                Properties.Settings.Default.Save();
                // Starting the new process is queued on the dispatcher and waited for, at most one
                // second, before Shutdown is requested, so shutting down cannot cancel it.
                this.Dispatcher.InvokeAsync(() =>
                {
                    Process.Start(Application.ResourceAssembly.Location);
                }).Wait(new TimeSpan(0, 0, 1));
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Index 0 sets right-to-left and any other index sets left-to-right; the choice is applied
        /// to the main window only and is not saved to settings.
        /// </summary>
        private void rg_flow_SelectionChanged(object sender, EventArgs e)
        {
            switch (rg_flow.SelectedIndex)
            {
                case 0:
                    shellWindow.FlowDirection = FlowDirection.RightToLeft;
                    break;
                default:
                    shellWindow.FlowDirection = FlowDirection.LeftToRight;
                    break;
            }
        }

        private static Action EmptyDelegate = delegate () { };

        private void rg_theme_SelectionChanged(object sender, EventArgs e)
        {
            // Theme index i maps to theme(i+1).xaml, e.g. index 4 loads theme5.xaml; the relative
            // path is both loaded and stored in Skin.
            string path = "";

            // add the theme we want to use,
            // based on what the user has
            // decided to be the current theme.
            switch (rg_theme.SelectedIndex)
            {
                case 0:
                    path = "presentation/resources/themes/theme1.xaml";
                    break;
                case 1:
                    path = "presentation/resources/themes/theme2.xaml";
                    break;
                case 2:
                    path = "presentation/resources/themes/theme3.xaml";
                    break;
                case 3:
                    path = "presentation/resources/themes/theme4.xaml";
                    break;
                case 4:
                    path = "presentation/resources/themes/theme5.xaml";
                    break;
                case 5:
                    path = "presentation/resources/themes/theme6.xaml";
                    break;
                case 6:
                    path = "presentation/resources/themes/theme7.xaml";
                    break;
                case 7:
                    path = "presentation/resources/themes/theme8.xaml";
                    break;
                case 8:
                    path = "presentation/resources/themes/theme9.xaml";
                    break;
                case 9:
                    path = "presentation/resources/themes/theme10.xaml";
                    break;
                case 10:
                    path = "presentation/resources/themes/theme11.xaml";
                    break;
                default:
                    break;
            }

            // create the resource dictionary
            // from our new theme xaml file.
            ResourceDictionary resDict = new
                            ResourceDictionary()
            {
                Source =
                                            new Uri(path, UriKind.Relative)
            };
            // get the resource dictionary
            // that is holding our themes.
            Collection<ResourceDictionary> mergedDictionaries =
                        Application.Current.Resources.MergedDictionaries;
            // if the dictionary is not empty
            // clear all the resources.
            if (mergedDictionaries.Count > 0)
            {
                // Clearing removes every merged dictionary of the application, not only a previous
                // theme, so the new theme becomes the only merged dictionary.
                mergedDictionaries.Clear();
            }
            // add our new theme resources,
            // that will apply out current theme.
            mergedDictionaries.Add(resDict);
            // Storing the path, not the index, lets the constructor recover the index from the
            // number in the file name.
            Properties.Settings.Default.Skin = path;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Opens the lock panel by animating margins relative to their current values: btn_ActDeAct
        /// moves up 100 and Lock's bottom margin shrinks by 70 over 300 ms, then btn_lock and
        /// btn_cancel slide by 200 over 500 ms. Because each animation starts from the current,
        /// possibly animated, margin, btn_cancel_Click must apply exactly the opposite offsets, and
        /// running this handler twice without a cancel doubles the shift.
        /// </summary>
        private void btn_ActDeAct_Click(object sender, RoutedEventArgs e)
        {

            // DecelerationRatio = 1 makes each motion slow down over its whole duration, ending at
            // rest on the target margin.
            btn_ActDeAct.BeginAnimation(
               FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                   new Thickness(btn_ActDeAct.Margin.Left,
                                btn_ActDeAct.Margin.Top - 100,
                                        btn_ActDeAct.Margin.Right,
                                        btn_ActDeAct.Margin.Bottom),
               new TimeSpan(0, 0, 0, 0, 300)) { DecelerationRatio = 1 });
            Lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                  new Thickness(         Lock.Margin.Left,
                                         Lock.Margin.Top,
                                         Lock.Margin.Right,
                                         Lock.Margin.Bottom-70),
              new TimeSpan(0, 0, 0, 0, 300)) { DecelerationRatio = 1 });
            // The branch depends on the button's current label text, so a label changed elsewhere
            // must still equal this literal for the old-password layout to be chosen.
            if (btn_ActDeAct.Content.ToString() == "غیرفعال سازی قفل")
            {
                btn_lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                           new Thickness(btn_lock.Margin.Left,
                                          btn_lock.Margin.Top,
                                          btn_lock.Margin.Right + 200,
                                          btn_lock.Margin.Bottom),
              new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });
                btn_cancel.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(btn_cancel.Margin.Left + 200,
                                        btn_cancel.Margin.Top,
                                        btn_cancel.Margin.Right,
                                        btn_cancel.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });

                #region///ver2:->
                // In this branch only the old-password box moves, down 50 over 200 ms;
                // btn_cancel_Click moves it back up by 50.
                txt_Oldpass.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(txt_Oldpass.Margin.Left,
                                        txt_Oldpass.Margin.Top + 50,
                                        txt_Oldpass.Margin.Right,
                                        txt_Oldpass.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                #endregion
            }
            else
            {
                btn_lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                           new Thickness(btn_lock.Margin.Left,
                                          btn_lock.Margin.Top,
                                          btn_lock.Margin.Right + 200,
                                          btn_lock.Margin.Bottom),
              new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });
                btn_cancel.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(btn_cancel.Margin.Left + 200,
                                        btn_cancel.Margin.Top,
                                        btn_cancel.Margin.Right,
                                        btn_cancel.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });

                #region///ver2:->
                // In this branch the new-password and repeat boxes slide by 200 from opposite
                // sides, one through its right margin and one through its left margin.
                txt_pass.BeginAnimation(
                FrameworkElement.MarginProperty,
                   new ThicknessAnimation(
                           new Thickness(txt_pass.Margin.Left,
                                        txt_pass.Margin.Top,
                                        txt_pass.Margin.Right + 200,
                                        txt_pass.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                txt_passRep.BeginAnimation(
                FrameworkElement.MarginProperty,
                    new ThicknessAnimation(
                            new Thickness(txt_passRep.Margin.Left + 200,
                                        txt_passRep.Margin.Top,
                                        txt_passRep.Margin.Right,
                                        txt_passRep.Margin.Bottom),
                    new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                #endregion
            }
        }

        /// <summary>
        /// Mirrors btn_ActDeAct_Click with every offset negated (100, 70, 200 and 50) and the same
        /// durations, returning each control to where it was before the panel opened; it must
        /// choose the same branch by the same label test.
        /// </summary>
        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            btn_ActDeAct.BeginAnimation(
               FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                   new Thickness(btn_ActDeAct.Margin.Left,
                                btn_ActDeAct.Margin.Top + 100,
                                        btn_ActDeAct.Margin.Right,
                                        btn_ActDeAct.Margin.Bottom),
               new TimeSpan(0, 0, 0, 0, 300)) { DecelerationRatio = 1 });
            Lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                  new Thickness(Lock.Margin.Left,
                                         Lock.Margin.Top,
                                         Lock.Margin.Right,
                                         Lock.Margin.Bottom + 70),
              new TimeSpan(0, 0, 0, 0, 300)) { DecelerationRatio = 1 });
            // The label is compared with the same literal as in btn_ActDeAct_Click, so that the
            // controls moved on opening are the ones moved back.
            if (btn_ActDeAct.Content.ToString() == "غیرفعال سازی قفل")
            {
                btn_lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                           new Thickness(btn_lock.Margin.Left,
                                          btn_lock.Margin.Top,
                                          btn_lock.Margin.Right - 200,
                                          btn_lock.Margin.Bottom),
              new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });
                btn_cancel.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(btn_cancel.Margin.Left - 200,
                                        btn_cancel.Margin.Top,
                                        btn_cancel.Margin.Right,
                                        btn_cancel.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });

                #region///ver2:->
                txt_Oldpass.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(txt_Oldpass.Margin.Left,
                                        txt_Oldpass.Margin.Top - 50,
                                        txt_Oldpass.Margin.Right,
                                        txt_Oldpass.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                #endregion
            }
            else
            {
                btn_lock.BeginAnimation(
              FrameworkElement.MarginProperty,
              new ThicknessAnimation(
                           new Thickness(btn_lock.Margin.Left,
                                          btn_lock.Margin.Top,
                                          btn_lock.Margin.Right - 200,
                                          btn_lock.Margin.Bottom),
              new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });
                btn_cancel.BeginAnimation(
                FrameworkElement.MarginProperty,
               new ThicknessAnimation(
                           new Thickness(btn_cancel.Margin.Left - 200,
                                        btn_cancel.Margin.Top,
                                        btn_cancel.Margin.Right,
                                        btn_cancel.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 500)) { DecelerationRatio = 1 });

                #region///ver2:->
                txt_pass.BeginAnimation(
                FrameworkElement.MarginProperty,
                   new ThicknessAnimation(
                           new Thickness(txt_pass.Margin.Left,
                                        txt_pass.Margin.Top,
                                        txt_pass.Margin.Right - 200,
                                        txt_pass.Margin.Bottom),
                   new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                txt_passRep.BeginAnimation(
                FrameworkElement.MarginProperty,
                    new ThicknessAnimation(
                            new Thickness(txt_passRep.Margin.Left - 200,
                                        txt_passRep.Margin.Top,
                                        txt_passRep.Margin.Right,
                                        txt_passRep.Margin.Bottom),
                    new TimeSpan(0, 0, 0, 0, 200)) { DecelerationRatio = 1 });
                #endregion
            }
        }

        /// <summary>
        /// Lets the user choose a logo image, then stores its full path in both the Logo setting
        /// and txt_logo and saves at once.
        /// </summary>
        private void btn_logo_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.AddExtension = true;
            fd.ValidateNames = true;
            fd.CheckFileExists = true;
            fd.CheckPathExists = true;
            fd.Multiselect = false;
            fd.Filter = "Image Files (*.jpg;*.gif;*.jpe*;*.png;*.bmp;*.dib;*.tif;*.wmf;*.ras;*.pcx;*.pcd;*.tga)|*.jpg;*.gif;*.jpe*;*.png;*.bmp;*.dib;*.tif;*.wmf;*.ras;*.pcx;*.pcd;*.tga";
            // ShowDialog returns a nullable bool; only an explicit false (cancel) returns here,
            // and other results go on to the file-name check.
            if (fd.ShowDialog() == false)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(fd.FileName))
            {
                return;
            }
            // The extension is the text after the last dot, lower-cased, e.g. "C:\img\Logo.PNG"
            // gives "png", which is then searched for in the semicolon-separated list; a name with
            // no dot uses the whole file name as its extension.
            if (!"jpg;gif;jpe;jpeg;png;bmp;dib;tif;wmf;ras;pcx;pcd;tga".Contains(fd.FileName.Substring(fd.FileName.LastIndexOf('.') + 1).ToLower()))
            {
                new DialogBox(DialogBoxMode.OK, btn_logo).ShowDialogBox("تنها میتوانید از فایل های مجاز انتخاب نمایید!");
                return;
            }
            // The chained assignment puts the same path in the text box and the setting, so the
            // two always show the same value after a successful pick.
            Properties.Settings.Default.Logo = txt_logo.Text = fd.FileName;
            Properties.Settings.Default.Save();
        }

        private void btn_logo_Main(object sender, RoutedEventArgs e)
        {
            // Resetting writes an empty string, not the built-in logo path that the constructor
            // compares against; either way txt_logo ends up empty.
            Properties.Settings.Default.Logo = txt_logo.Text = string.Empty;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Works like btn_logo_Click but stores the path in the PdfBack setting and txt_back; the
        /// dialog result is not checked, so a cancel is caught by FileName still being empty.
        /// </summary>
        private void btn_backpdf_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.AddExtension = true;
            fd.ValidateNames = true;
            fd.CheckFileExists = true;
            fd.CheckPathExists = true;
            fd.Multiselect = false;
            fd.Filter = "Image Files (*.jpg;*.gif;*.jpe*;*.png;*.bmp;*.dib;*.tif;*.wmf;*.ras;*.pcx;*.pcd;*.tga)|*.jpg;*.gif;*.jpe*;*.png;*.bmp;*.dib;*.tif;*.wmf;*.ras;*.pcx;*.pcd;*.tga";
            fd.ShowDialog();
            if (string.IsNullOrWhiteSpace(fd.FileName))
            {
                return;
            }
            // The extension test is the same as in btn_logo_Click: the lower-cased text after the
            // last dot is looked up in the allowed list.
            if (!"jpg;gif;jpe;jpeg;png;bmp;dib;tif;wmf;ras;pcx;pcd;tga".Contains(fd.FileName.Substring(fd.FileName.LastIndexOf('.') + 1).ToLower()))
            {
                new DialogBox(DialogBoxMode.OK, btn_logo).ShowDialogBox("تنها میتوانید از فایل های مجاز انتخاب نمایید!");
                return;
            }
            Properties.Settings.Default.PdfBack = txt_back.Text = fd.FileName;
            Properties.Settings.Default.Save();
        }

        private void btn_back_Main(object sender, RoutedEventArgs e)
        {
            // Clears the stored PDF background path and its text box together, then saves.
            Properties.Settings.Default.PdfBack = txt_back.Text = string.Empty;
            Properties.Settings.Default.Save();
        }

        private async void btn_update_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Update_DownloadFailed(object sender, EventArgs e)
        {
        }

        private void btn_BackUp_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btn_Restore_New_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btn_Restore_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
