/*
 * Drives a three-step ration-solving panel: nutrient needs (win1), feed ingredients (win2), then
 * solving and results (win3). Step changes run paired margin animations, and their Completed
 * handlers swap the windows' grid columns so the active step always ends up in column 2. Need and
 * nutrition DataTables are bound through LoadNewDataTable_dg_need and
 * LoadNewDataTable_dg_nutrition, which keep row 0 as a hidden label row; most loops over those
 * tables start at row 1 for that reason. btnSolveClick loads both tables and rounds them with
 * TablesWithUserPrecision for the grids. It then derives dcad and the amino-acid ratio list from
 * unrounded copies and opens SolutionResults modally with goal. The option selectors set SlvTec
 * and DilTec, and several input handlers disable the ToolSaveDiet save button whenever solver
 * inputs change.
 */
#pragma warning disable 1591

namespace PelriBex.Presentation.Menus
{
    using PelriBex.Applications.Helpers;
    using PelriBex.Applications.Utils;
    using PelriBex.Domain.Services;
    using PelriBex.Domain;
    using static PelriBex.Domain.Constants;
    using PelriBex.Presentation.Controls;
    using PelriBex.Presentation.Controls.Tools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Data;


    /// <summary>
    /// نمایش پنل حل جیره
    /// </summary>
    public partial class solveControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// پنجره های حل جیره
        /// </summary>
        public enum SolveStep
        {
            /// <summary>
            /// پنجره تعیین نیاز
            /// </summary>
            step1,
            /// <summary>
            /// پنجره تعیین جیره
            /// </summary>
            step2,
            /// <summary>
            /// پنجره حل
            /// </summary>
            step3
        }

        /// <summary>
        /// روش های حل جیره
        /// </summary>
        public enum SolveTechniques
        {
            /// <summary>
            /// روش خطی براساس اسید آمینه کل
            /// </summary>
            LinearTotal,
            /// <summary>
            /// استوکاستیک کل
            /// </summary>
            ConfidenceLinear,
            /// <summary>
            /// روش خطی براساس اسید آمینه قابل هضم
            /// </summary>
            LinearDigestible,
            /// <summary>
            /// استوکاستیک قابل هضم
            /// </summary>
            ConfidenceDigestible,
            /// <summary>
            /// جیره نویسی غیر خطی بر پایه اسیدهای آمینه کل
            /// </summary>
            NonLinearTotal,
            /// <summary>
            /// جیره نویسی غیرخطی بر پایه اسیدهای آمینه قابل هضم
            /// </summary>
            NonLinearDigestible,
            /// <summary>
            /// روش خطی براساس اسید آمینه سایر
            /// </summary>
            LinearOthers,
            /// <summary>
            /// استوکاستیک سایر
            /// </summary>
            ConfidenceOthers,
            /// <summary>
            /// جیره نویسی غیرخطی بر پایه اسیدهای آمینه سایر
            /// </summary>
            NonLinearOthers
        }

        /// <summary>
        /// نوع های روش های حل
        /// </summary>
        public enum SolveTechniquesTypes
        {
            /// <summary>
            /// خطی
            /// </summary>
            Linear,
            /// <summary>
            /// سطح احتمال مقدار
            /// </summary>
            ConfidenceLevel,
            /// <summary>
            /// روش های غیرخطی
            /// </summary>
            NonLinear
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">propertyName</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged only when at least one listener is attached. PriceConcentrate
            // and SumHundredConcentrate call it after SetValue, so INotifyPropertyChanged
            // listeners see their changes in addition to dependency-property change tracking.
            if (this.PropertyChanged != null)
            {
                // The sender is this control, and the argument carries only the property name
                // given by the caller. Callers pass literal names, so renaming a property means
                // changing that string as well.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region current tech
        private int current_energy_type;
        /// <summary>
        /// Amino-acid basis index read by updateSolveTechnique, SIDFiltering and lysinDetails. 0 is
        /// total, 1 digestible and 2 other, in the same order as rg_AminoAcid's items and the
        /// Total/Digestible/Others technique variants.
        /// </summary>
        private int current_amino_acid_type;
        /// <summary>
        /// Protein basis index. SIDFiltering drops the total crude protein column when it is 1,
        /// which matches the second rg_protein_type item.
        /// </summary>
        private int current_protein_type;
        /// <summary>
        /// Current wizard step. Each next or previous button handler sets it before starting that
        /// step's slide animations.
        /// </summary>
        private SolveStep Step;

        /// <summary>
        /// تکنیک حل
        /// </summary>
        public SolveTechniques SlvTec;
        #endregion

        /// <summary>
        /// روش رقیق سازی
        /// </summary>
        public DilutionTechniques DilTec;

        /// <summary>
        /// عنوان پنجره حل جیره
        /// </summary>
        public static string Title { get; set; } = "حل جیره - انتخاب نیازهای غذایی";

        private bool isFetchedIngredients;
        private bool shouldResetBoundaries;
        #region animation
        private bool recover;
        private bool first;
        /// <summary>
        /// Opacity fades configured in Solve_Loaded: show runs from 0 to 1 over 600 ms and hide
        /// from 1 to 0 over 500 ms, both accelerating towards their end.
        /// </summary>
        public DoubleAnimation showanim;
        public DoubleAnimation hideanim;
        /// <summary>
        /// Two-second slide that pushes the outgoing window's margin to (-5000,0,5000,0), far
        /// beyond the panel, while the incoming window runs its own 500 ms slide.
        /// </summary>
        public ThicknessAnimation animRev;
        /// <summary>
        /// Incoming-window slides, one per direction of travel between steps. The button handlers
        /// set From and To from the current window width, and each Completed handler then swaps the
        /// windows' grid columns.
        /// </summary>
        public ThicknessAnimation anim12;
        public ThicknessAnimation anim23;
        public ThicknessAnimation anim21;
        public ThicknessAnimation anim32;
        #endregion

        #region properties for solver error and return model values
        private string shadow_simple_equations { get; set; }
        private string object_equation { get; set; }
        private string final_equations { get; set; }
        #endregion

        /// <summary>
        /// انرژی را چک کرده ایم یا خیر
        /// </summary>
        private bool energy_selection_changed;
        /// <summary>
        /// جدول نتیجه بهینه سازی
        /// </summary>
        public DataTable dt_solve { get; set; }
		/// <summary>
		/// جدول نیاز های مواد مغذی
		/// </summary>
		public DataTable dt_dg_need { get; set; }
		/// <summary>
		/// جدول مواد مغذی
		/// </summary>
		public DataTable dt_dg_nutrition { get; set; }
        /// <summary>
        /// کران پایین و بالا
        /// </summary>
        public List<string> limits { get; set; }
		public DataRow row_need;
		/// <summary>
		/// Ratios of each amino acid to lysine built by lysinDetails, where entry i belongs to need
		/// row i. It is null after hideAndResetPageAndErrorPanel and is passed as-is to
		/// SolutionResults.
		/// </summary>
		private List<string> idealAminoAcidsSolutionResults;
        #region shown energy and dg columns
        public bool IsConcentrateCalculated
        {
            // CLR wrapper over a dependency property that defaults to true. Bindings and styles
            // write the dependency property directly, without passing through this setter.
            get { return (bool)GetValue(IsConcentrateCalculatedProperty); }
            set { SetValue(IsConcentrateCalculatedProperty, value); }
        }

        /// <summary>
        /// IsConcentrateCalculatedProperty
        /// </summary>
        public static readonly DependencyProperty IsConcentrateCalculatedProperty =
            DependencyProperty.Register("IsConcentrateCalculated", typeof(bool), typeof(solveControl), new PropertyMetadata(true));

        /// <summary>
        /// قیمت تمام شده مکمل
        /// </summary>
        public string PriceConcentrate
        {
            get { return (string)GetValue(priceConcentrateProperty); }
            set
            {
                // Writing the dependency property first means the extra PropertyChanged notice
                // below reports an already stored value.
                SetValue(priceConcentrateProperty, value);
                // This additional notice fires only when the value is assigned through this CLR
                // setter. A binding that writes priceConcentrateProperty directly updates the
                // value without raising it.
                this.OnPropertyChanged("PriceConcentrate");
            }
        }

        /// <summary>
        /// priceConcentrateProperty
        /// </summary>       
        public static readonly DependencyProperty priceConcentrateProperty =
            DependencyProperty.Register("PriceConcentrate", typeof(string), typeof(solveControl), new PropertyMetadata(string.Empty));

        public string UserConcentrateBase
        {
            get { return (string)GetValue(UserConcentrateBaseProperty); }
            // Plain wrapper with an empty-string default and no extra change event, unlike
            // PriceConcentrate and SumHundredConcentrate.
            set { SetValue(UserConcentrateBaseProperty, value); }
        }

        /// <summary>
        /// UserConcentrateBaseProperty
        /// </summary>
        public static readonly DependencyProperty UserConcentrateBaseProperty =
            DependencyProperty.Register("UserConcentrateBase", typeof(string), typeof(solveControl), new PropertyMetadata(string.Empty));

        public string SumHundredConcentrate
        {
            get { return (string)GetValue(SumHundredConcentrateProperty); }
            set
            {
                SetValue(SumHundredConcentrateProperty, value);
                // As with PriceConcentrate, the INotifyPropertyChanged notice is raised only for
                // assignments made through this setter.
                OnPropertyChanged("SumHundredConcentrate");
            }
        }

        /// <summary>
        /// Registered with an empty-string default, so the value reads as empty until first set.
        /// </summary>
        public static readonly DependencyProperty SumHundredConcentrateProperty =
            DependencyProperty.Register("SumHundredConcentrate", typeof(string), typeof(solveControl), new PropertyMetadata(string.Empty));

        public string NameConcentrate
        {
            get { return (string)GetValue(NameConcentrateProperty); }
            set { SetValue(NameConcentrateProperty, value); }
        }

        public static readonly DependencyProperty NameConcentrateProperty =
            DependencyProperty.Register("NameConcentrate", typeof(string), typeof(solveControl), new PropertyMetadata(string.Empty));
        #endregion

        #region grid animation
        /// <summary>
        /// Toggled by Anim_Completed. A finished animation during Closing leaves Inside; any other
        /// finish leaves Outside.
        /// </summary>
        private States GridState = States.Inside;

        /// <summary>
        /// قیود حاشیه ای
        /// </summary>
        public List<ShadowModel> shadow_models { get; set; } = new List<ShadowModel>();
        public int selected_need_id = -5;
        private int pre_selected_need_id = -5;
        private readonly object _lockRefreshNeed = new object();

        private List<ConstraintArgument> constraintArguments { get; set; } = new List<ConstraintArgument>();

        /// <summary>
        /// آرایه دلخواه
        /// </summary>
        public Dictionary<string, string> arbitraryAnalyses = new Dictionary<string, string>();

        /// <summary>
        /// Shared 500 ms grid-length animation with a deceleration ratio of 1.0, so it slows to a
        /// stop at its end value.
        /// </summary>
        private GridLengthAnimation Anim = new GridLengthAnimation()
        { Duration = new TimeSpan(0, 0, 0, 0, 500), DecelerationRatio = 1.0 };
        #endregion

        #region dataGrid
        private Point _dragStartPoint;
        private int previewsSelection = -1;


        #endregion
        #region file recover
        private bool isFileRecover = false;


        #endregion
        #region imporant constraint
        /// <summary>
        /// Result strings handed to SolutionResults. goal holds the objective value that
        /// btnSolveClick also prints in its message, and dcad is the text from calcDcad.
        /// hideAndResetPageAndErrorPanel sets both back to "0".
        /// </summary>
        public string goal = "0";
        public string dcad = "0";
        #endregion
        #region animateChangeBorder
        /// <summary>
        /// Column MinWidth animations started by ShowBrdEdr to widen col_edr and col_4energy from
        /// zero; each has its own storyboard so they can be started separately.
        /// </summary>
        public DoubleAnimation animation_edr;
        public DoubleAnimation animation_4energy;
        public Storyboard st_brd_edr;
        public Storyboard st_brd_4energy;
        public DoubleAnimation animation_4energy_win2;
        public Storyboard st_brd_4energy_win2;
        #endregion

        /// <summary>
        /// سازنده دسترسی پنجره های حل جیره
        /// </summary>
        public solveControl()
        {

            // Must run first: every named element used below, such as rg_tech, col_edr and win1,
            // is created by it.
            this.InitializeComponent();
            // Each selector's item order is the index its handlers switch on, and the IsChecked
            // item is the starting selection.
            rg_nutrients_without_quantity.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="حل بدون در نظرگیری",IsChecked=true},
                new DM_Popup(){Header="اخطار داده شود" },
            });
            // Index 0 maps to the Linear techniques, 1 to the Confidence techniques and 2 to the
            // NonLinear techniques in updateSolveTechnique.
            rg_tech.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="خطی",IsChecked=true},
                new DM_Popup(){Header="خطی حاشیه اطمینان" },
                new DM_Popup(){Header="استوکاستیک"},
            });
            // Order must stay 0 total, 1 digestible, 2 other to match current_amino_acid_type; the
            // digestible item starts checked.
            rg_AminoAcid.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="کل"},
                new DM_Popup(){Header="قابل هضم",IsChecked=true},
                new DM_Popup(){Header="سایر پایه اسید آمینه\u200Cای"},
            });
            // Energy basis options in a fixed order; the second item starts checked.
            rg_energy_type.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="انرژی قابل متابولیسم (کیلوکالری)"},
                new DM_Popup(){Header="انرژی قابل متابولیسم ظاهری (کیلو کالری)",IsChecked=true},
                new DM_Popup(){Header="سایر معیار های انرژی"},

            });
            // Index 0 is manual and index 1 automatic, as read by CheckBox_Dilution and
            // rg_dilution_tech_SelectionChanged.
            rg_dilution_tech.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="دستی",IsChecked=true},
                new DM_Popup(){Header="اتوماتیک" },
            });
            // Index 1 here is the protein type at which SIDFiltering removes the total crude
            // protein column.
            rg_protein_type.SetItems(new DM_Popup[] {
                new DM_Popup(){Header="پروتئین خام کل",IsChecked=true},
                new DM_Popup(){Header="سایر پایه های پروتئینی"},
            });

            // No dilution applies until the dilution check box is ticked; CheckBox_Dilution then
            // picks Manual or Auto from rg_dilution_tech.
            DilTec = DilutionTechniques.None;
            #region energy grid animation
            st_brd_edr = new Storyboard();

            st_brd_4energy = new Storyboard();


            st_brd_4energy_win2 = new Storyboard();



            // One duration and one easing object are shared by all three column animations, so the
            // columns widen in step and at the same pace.
            Duration durationthing = new Duration(TimeSpan.FromMilliseconds(500d));
            CubicEase easething = new CubicEase() { EasingMode = EasingMode.EaseOut };


            animation_edr = new DoubleAnimation();
            animation_edr.EasingFunction = easething;
            animation_edr.Duration = durationthing;
            st_brd_edr.Children.Add(animation_edr);
            // The target is the ColumnDefinition itself, and MinWidth is the animated property, so
            // the column's lower bound grows from zero to the set width.
            Storyboard.SetTarget(animation_edr, col_edr);
            Storyboard.SetTargetProperty(animation_edr, new PropertyPath(ColumnDefinition.MinWidthProperty));

            animation_4energy = new DoubleAnimation();
            animation_4energy.EasingFunction = easething;
            animation_4energy.Duration = durationthing;
            st_brd_4energy.Children.Add(animation_4energy);
            Storyboard.SetTarget(animation_4energy, col_4energy);
            Storyboard.SetTargetProperty(animation_4energy, new PropertyPath(ColumnDefinition.MinWidthProperty));


            animation_4energy_win2 = new DoubleAnimation();
            animation_4energy_win2.EasingFunction = easething;
            animation_4energy_win2.Duration = durationthing;
            st_brd_4energy_win2.Children.Add(animation_4energy_win2);
            Storyboard.SetTargetProperty(animation_4energy_win2, new PropertyPath(ColumnDefinition.MinWidthProperty));
            #endregion

            // From, To, timing and acceleration of these two fades are set later in Solve_Loaded.
            showanim = new DoubleAnimation();
            hideanim = new DoubleAnimation();

            this.first = true;


            this.dt_solve = new DataTable();
            this.limits = new List<string>();

            // The Thickness(0) end given here is only a starting value. Each button handler
            // overwrites From and To with widths measured at click time before starting the slide.
            this.anim12 = new ThicknessAnimation(new Thickness(0, 0, 0, 0), new Duration(new TimeSpan(0, 0, 0, 0, 500)))
            { DecelerationRatio = 1.0 };
            // Anim12_Completed finishes the step 1 to 2 move by swapping grid columns and clearing
            // the held margins.
            this.anim12.Completed += Anim12_Completed;

            this.anim23 = new ThicknessAnimation(new Thickness(0, 0, 0, 0), new Duration(new TimeSpan(0, 0, 0, 0, 500)))
            { DecelerationRatio = 1.0, };
            // Completed moves win3 into the active column when going from step 2 to 3.
            this.anim23.Completed += Anim23_Completed;

            this.anim32 = new ThicknessAnimation(new Thickness(0, 0, 0, 0), new Duration(new TimeSpan(0, 0, 0, 0, 500))) { DecelerationRatio = 1.0 };
            // Completed returns win2 to the active column when going back from step 3.
            this.anim32.Completed += Anim32_Completed;

            this.anim21 = new ThicknessAnimation(new Thickness(0, 0, 0, 0), new Duration(new TimeSpan(0, 0, 0, 0, 500))) { DecelerationRatio = 1.0 };
            // Completed returns win1 to the active column when going back from step 2.
            this.anim21.Completed += Anim21_Completed;

            this.animRev = new ThicknessAnimation(new Thickness(-5000, 0, 5000, 0), new Duration(new TimeSpan(0, 0, 0, 2))) { DecelerationRatio = 1.0 };

            // Starts with the probability box off, which matches rg_tech's default linear choice.
            disableProbabilityInput(false);
            // Recomputes SlvTec on every technique change, from the new index and the current
            // amino-acid basis.
            rg_tech.SelectionChanged += (s, e) => updateSolveTechnique();
            // Dilution inputs stay disabled until CheckBox_Dilution enables thinGrid.
            this.thinGrid.IsEnabled = false;


            // Called from the constructor rather than on a Loaded event, so column layout, fades
            // and grid data exist before the control is first shown.
            Solve_Loaded();
        }

        #region first load of interface
        /// <summary>
        /// وقتی صفحه بارگزاری شد
        /// </summary>
        private void Solve_Loaded()
        {

            // Column 2 holds the active window. Step 1 (win1) starts there, and each step change's
            // Completed handler moves the new active window into it.
            Grid.SetColumn(win1, 2);
            Grid.SetColumn(win2, 1);
            Grid.SetColumn(win3, 0);
            // Zero margins here are the resting state that each Completed handler restores after a
            // slide.
            win3.Margin = win2.Margin = win1.Margin = new Thickness(0);

            showanim.From = 0;
            showanim.To = 1;
            hideanim.From = 1;
            hideanim.To = 0;
            // An acceleration ratio of 1.0 makes both fades start slowly and speed up until they
            // end.
            showanim.AccelerationRatio = 1.0;
            hideanim.AccelerationRatio = 1.0;
            showanim.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 600));
            hideanim.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));

            #region food select comboboxes
            // Each reference selector gets one fixed entry, which is then selected at index 0.
            rg_feed_ref.Add(new DM_Popup() { Id = 0, Header = "خوراک های پرکاربرد" });
            rg_feed_ref.SelectedIndex = 0;
            rg_Type.Add(new DM_Popup() { Header = "مرغ گوشتی" }); rg_Type.SelectedIndex = 0;
            rg_need_ref.Add(new DM_Popup() { Id = 0, Header = "مرغ گوشتی" });
            rg_need_ref.SelectedIndex = 0;
            #endregion
            // Fills every grid and the ingredient list with embedded starting data, then widens
            // the energy columns.
            NeedsDataGridLoad();
        }
        #endregion

        #region listbox animation
        /// <summary>
        /// Runs when Anim finishes. Only the Closing state counts as a close; a finish in any other
        /// state ends as Outside.
        /// </summary>
        private void Anim_Completed(object sender, EventArgs e)
        {
            if (GridState == States.Closing)
            {
                GridState = States.Inside;
            }
            else
            {
                GridState = States.Outside;
            }
        }
        #endregion

        #region datagrid contronl event
        private void Border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the opacity mask the same size as the border it overlays, so the fade still
            // covers the whole grid after a resize.
            dg_nutrition_opacityMask.Width = border_nutrition.ActualWidth;
            dg_nutrition_opacityMask.Height = border_nutrition.ActualHeight;
        }

        private void border_needs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same sizing rule for the needs grid's mask.
            dg_need_opacityMask.Width = border_needs.ActualWidth;
            dg_need_opacityMask.Height = border_needs.ActualHeight;
        }

        private void tab_menu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so changes from nested lists and combo
            // boxes also arrive here. Only the tab control's own change is handled and restores
            // the main window title from the static Title.
            if (e.Source is System.Windows.Controls.TabControl)
            {
                e.Handled = true;
                ((Win)Application.Current.MainWindow).Title = Title;
            }
        }

        private void dtg_energy_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The sender border's size is copied to the energy grid's opacity mask.
            dtg_4_energy_opacity_need.Width = ((Border)sender).ActualWidth;
            dtg_4_energy_opacity_need.Height = ((Border)sender).ActualHeight;
        }

        private void HorizontalScrolling(object sender, MouseEventArgs e)
        {
            // Stores the ScrollViewer found inside the hovered element on the main window for its
            // horizontal scrolling. Any exception, such as a main window that is not a Win, is
            // ignored.
            try
            {
                ((Win)Application.Current.MainWindow).HorizontalScroll
                        = UI.GetVisualChild<ScrollViewer>((Visual)sender);
            }
            catch { }
        }

        private void HorizontalScrolling2(object sender, MouseEventArgs e)
        {
            // Same behaviour as HorizontalScrolling, attached to a second set of elements.
            try
            {
                ((Win)Application.Current.MainWindow).HorizontalScroll
                       = UI.GetVisualChild<ScrollViewer>((Visual)sender);
            }
            catch { }
        }

        private void dtg_needs_solve_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same mask sizing, using the sender border, for the needs result grid.
            Res1_opacity.Width = ((Border)sender).ActualWidth;
            Res1_opacity.Height = ((Border)sender).ActualHeight;
        }

        private void dtg_feeds_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same mask sizing for the feeds result grid.
            Res_opacity.Width = ((Border)sender).ActualWidth;
            Res_opacity.Height = ((Border)sender).ActualHeight;
        }

        private void Border_SizeChanged_3(object sender, SizeChangedEventArgs e)
        {
            // Same mask sizing for the feed analyses grid.
            dtg_analyses_opacity_feed.Width = ((Border)sender).ActualWidth;
            dtg_analyses_opacity_feed.Height = ((Border)sender).ActualHeight;
        }

        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passes the new IsEnabled state to UI.StylishIsEnabled so the element's look follows
            // it.
            UIElement btn = (UIElement)sender;
            if (btn.IsEnabled)
            {
                UI.StylishIsEnabled(btn, true);
            }
            else
            {
                UI.StylishIsEnabled(btn, false);
            }
        }

        private void dtg_needs_solve_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // Column 0 is hidden only when it is the stoch_id key column, and column 1 is left
            // visible. Example: headers stoch_id, name, min and max end with only name shown.
            dtg_need_solve.Columns[0].Visibility
                = dtg_need_solve.Columns[0].Header.ToString() == "stoch_id" ? Visibility.Collapsed : Visibility.Visible;
            // Every column from index 2 onward is collapsed, whatever its header.
            for (int i = 2; i < dtg_need_solve.Columns.Count; i++)
            {
                dtg_need_solve.Columns[i].Visibility = Visibility.Collapsed;
            }
        }

        private void dtg_feeds_solve_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // Only column 0 stays visible; columns 1 onward are collapsed.
            for (int i = 1; i < dtg_feed_solve.Columns.Count; i++)
            {
                dtg_feed_solve.Columns[i].Visibility = Visibility.Collapsed;
            }
        }

        private void DataGridMouseWheelHorizontal4Energy(object sender, RoutedEventArgs e)
        {
            // Turns the wheel into horizontal movement by adding delta to the horizontal offset.
            // For example, a delta of 120 at offset 300 scrolls to 420.
            MouseWheelEventArgs ee = (MouseWheelEventArgs)e;
            var delta = ee.Delta;
            ScrollViewer sv = UI.GetVisualChild<ScrollViewer>(this.dtg_4_energy_need);
            double position = sv.HorizontalOffset;
            sv.ScrollToHorizontalOffset(position + delta);
            // Handled stops the grid's own vertical wheel scrolling after the horizontal move.
            e.Handled = true;
        }
        /// <summary>
        /// Same wheel mapping as DataGridMouseWheelHorizontal4Energy, applied to the feed analyses
        /// grid.
        /// </summary>
        private void DataGridMouseWheelHorizontalAnalysesFeed(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs ee = (MouseWheelEventArgs)e;
            var delta = ee.Delta;
            ScrollViewer sv = UI.GetVisualChild<ScrollViewer>(this.dtg_anlyses_feed);
            double position = sv.HorizontalOffset;
            sv.ScrollToHorizontalOffset(position + delta);
            e.Handled = true;
        }

        private void DataGrid_Need_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Edits are locked by matching header text against the Constants titles. Changing
            // those titles changes which columns are locked; columns such as min and max stay
            // editable.
            if (e.Column.Header.ToString() == PelriBex.Domain.Constants.column_need_name.title
                || e.Column.Header.ToString() == PelriBex.Domain.Constants.column_need_satisfied.title
                || e.Column.Header.ToString() == PelriBex.Domain.Constants.column_need_value.title
                )
            {
                e.Cancel = true;
            }
        }

        private void DataGrid_Nutrition_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // The percentage column, which hideAndResetPageAndErrorPanel clears and a solve fills,
            // and the name column cannot be edited.
            if (e.Column.Header.ToString() == PelriBex.Domain.Constants.column_nutrition_percentage.title
                || e.Column.Header.ToString() == PelriBex.Domain.Constants.column_nutrition_name.title
                )
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region outputs txt change
        /// <summary>
        /// Any edit to solver inputs while the solve page is shown disables saving until the next
        /// solve.
        /// </summary>
        private void txt_DilutionPerc_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((Win)Application.Current.MainWindow).tabmenu.SelectedIndex == 6)
            {
                // ToolSaveDiet is reached through the main window as the content of FirstTab's
                // second item. The other handlers in this file that disable saving use the same
                // path.
                ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
                tsd.btn_Save.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same rule as txt_DilutionPerc_TextChanged, applied to the safety-margin box.
        /// </summary>
        private void txt_safetymargin_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((Win)Application.Current.MainWindow).tabmenu.SelectedIndex == 6)
            {
                ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
                tsd.btn_Save.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same rule, applied to the probability percentage box.
        /// </summary>
        private void txt_probablityperc_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((Win)Application.Current.MainWindow).tabmenu.SelectedIndex == 6)
            {
                ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
                tsd.btn_Save.IsEnabled = false;
            }
        }
        #endregion

        #region error panel event
        private void list_box_Error_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Error err = list_box_Error.SelectedItem as Error;
            // Clicking an error scrolls its stored row into view. Resetting SelectedIndex to -1
            // lets the same error be clicked again, because a click on an already selected item
            // raises no SelectionChanged.
            if (err != null)
            {
                err.dataGridRow.BringIntoView();
                list_box_Error.SelectedIndex = -1;
            }
        }

        private void brdErrors_LostFocus(object sender, RoutedEventArgs e)
        {
            // Starts the shared hide fade from Win before the panel's visibility is set to Hidden.
            brdErrors.BeginAnimation(OpacityProperty, Win.errorhide);
            brdErrors.Visibility = Visibility.Hidden;
        }
        #endregion

        #region auto generate columns of datagrids
        private void dtg_4_energy_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // One shared 90° rotation goes into new cell styles based on each text column's
            // existing styles, so cell text stands on its side in both display and edit mode.
            TransformGroup t = new TransformGroup();
            t.Children.Add(new RotateTransform(90));
            foreach (DataGridColumn col in dtg_4_energy_need.Columns)
            {
                if (col is DataGridTextColumn)
                {
                    DataGridTextColumn col_txt = col as DataGridTextColumn;
                    // A new Style is built with the old one's target type and base, because a
                    // style already in use cannot gain setters.
                    Style stl = new Style(col_txt.ElementStyle.TargetType, col_txt.ElementStyle.BasedOn);
                    stl.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    stl.Setters.Add(new Setter(LayoutTransformProperty, t));
                    stl.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    Style stl2 = new Style(col_txt.EditingElementStyle.TargetType, col_txt.EditingElementStyle.BasedOn);
                    stl2.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    stl2.Setters.Add(new Setter(LayoutTransformProperty, t));
                    stl2.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    col_txt.ElementStyle = stl;
                    col_txt.EditingElementStyle = stl2;
                }
            }

            // Columns are collected, cleared and re-added in reverse order. Combined with the 180°
            // turn of the grid's border below, the reversed order shows on screen in source order.
            List<DataGridColumn> cols = new List<DataGridColumn>();

            foreach (var col in dtg_4_energy_need.Columns)
            {
                cols.Add(col);
            }

            dtg_4_energy_need.Columns.Clear();
            cols.Reverse();
            foreach (var col in cols)
            {
                dtg_4_energy_need.Columns.Add(col);
            }
            // The ScrollViewer's template is applied so that PART_VerticalScrollBar and its
            // sibling parts can be found and moved.
            ScrollViewer c = UI.GetVisualChild<ScrollViewer>(this.dtg_4_energy_need);
            c.ApplyTemplate();
            ScrollBar scrollBar = c.Template
               .FindName("PART_VerticalScrollBar", c)
                as ScrollBar;
            // The scroll bar's parent Grid holds the parts that are repositioned below.
            Grid parentGrid = (scrollBar.Parent as Grid);
            foreach (UIElement child in parentGrid.Children)
            {
                // Any template part sitting in column 0, row 1 moves to column 1 with a span of 1,
                // which frees column 0 for the vertical scroll bar.
                if (Grid.GetColumn(child) == 0 && Grid.GetRow(child) == 1)
                {
                    Grid.SetColumn(child, 1);
                    Grid.SetColumnSpan(child, 1);
                }
            }
            // Row 0 here, whereas dtg_4energyWin2_AutoGeneratedColumns puts its scroll bar in row
            // 1.
            Grid.SetColumn(scrollBar, 0);
            Grid.SetRow(scrollBar, 0);
            ((Border)VisualTreeHelper.GetChild(this.dtg_4_energy_need, 0)).RenderTransformOrigin = new Point(.5, .5);
            ((Border)VisualTreeHelper.GetChild(this.dtg_4_energy_need, 0)).RenderTransform = new RotateTransform(180, 0, 0);
            // Both scroll bars are forced visible rather than automatic.
            c.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            c.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            // Wheel input is routed through a preview handler so it becomes horizontal scrolling
            // before the grid sees it.
            dtg_4_energy_need.AddHandler(PreviewMouseWheelEvent, new RoutedEventHandler(DataGridMouseWheelHorizontal4Energy));
            // Starts at the right end of the scroll range.
            c.ScrollToRightEnd();
        }



        private void dtg_4energyWin2_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // Same layout steps as dtg_4_energy_AutoGeneratedColumns, applied to dtg_anlyses_feed,
            // except that the vertical scroll bar goes to row 1.
            TransformGroup t = new TransformGroup();
            t.Children.Add(new RotateTransform(90));

            foreach (DataGridColumn col in dtg_anlyses_feed.Columns)
            {
                if (col is DataGridTextColumn)
                {
                    DataGridTextColumn col_txt = col as DataGridTextColumn;
                    Style stl = new Style(col_txt.ElementStyle.TargetType, col_txt.ElementStyle.BasedOn);
                    stl.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    stl.Setters.Add(new Setter(LayoutTransformProperty, t));
                    stl.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    Style stl2 = new Style(col_txt.EditingElementStyle.TargetType, col_txt.EditingElementStyle.BasedOn);
                    stl2.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    stl2.Setters.Add(new Setter(LayoutTransformProperty, t));
                    stl2.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    col_txt.ElementStyle = stl;
                    col_txt.EditingElementStyle = stl2;
                }
            }

            List<DataGridColumn> cols = new List<DataGridColumn>();
            foreach (var col in dtg_anlyses_feed.Columns)
            {
                cols.Add(col);
            }

            dtg_anlyses_feed.Columns.Clear();
            cols.Reverse();
            foreach (var col in cols)
            {
                dtg_anlyses_feed.Columns.Add(col);
            }
            ScrollViewer c = UI.GetVisualChild<ScrollViewer>(this.dtg_anlyses_feed);
            c.ApplyTemplate();
            ScrollBar scrollBar = c.Template
               .FindName("PART_VerticalScrollBar", c)
                as ScrollBar;
            Grid parentGrid = (scrollBar.Parent as Grid);
            foreach (UIElement child in parentGrid.Children)
            {
                if (Grid.GetColumn(child) == 0 && Grid.GetRow(child) == 1)
                {
                    Grid.SetColumn(child, 1);
                    Grid.SetColumnSpan(child, 1);
                }
            }
            Grid.SetColumn(scrollBar, 0);
            // Row 1 here, unlike the energy grid's row 0.
            Grid.SetRow(scrollBar, 1);
            ((Border)VisualTreeHelper.GetChild(this.dtg_anlyses_feed, 0)).RenderTransformOrigin = new Point(.5, .5);
            ((Border)VisualTreeHelper.GetChild(this.dtg_anlyses_feed, 0)).RenderTransform = new RotateTransform(180, 0, 0);
            c.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            c.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            // Wheel input on the analyses grid scrolls horizontally through
            // DataGridMouseWheelHorizontalAnalysesFeed.
            dtg_anlyses_feed.AddHandler(PreviewMouseWheelEvent, new RoutedEventHandler(DataGridMouseWheelHorizontalAnalysesFeed));
            c.ScrollToRightEnd();
        }
        #endregion

        #region funcation get visual and child of datagrid
        #region Searching for the parent object in object tree
        /// <summary>
        /// جستجوی شی پدر در درخت شی
        /// </summary>
        /// <typeparam name="T">نوع</typeparam>
        /// <param name="child">فرزند</param>
        /// <returns>پدر فرزند</returns>
        private T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            // The walk starts at child itself, so a child already of type T is returned. It climbs
            // visual parents and returns null once it passes the root without a match.
            while ((child != null))
            {
                T correctlyTyped = child as T;

                if ((correctlyTyped != null))
                {
                    return correctlyTyped;
                }


                // VisualTreeHelper.GetParent follows only the visual tree, so a parent reachable
                // only through the logical tree is not found.
                child = VisualTreeHelper.GetParent(child);
            }

            return null;
        }

        #endregion

        #region Searching for a child object in an parent object
        /// <summary>
        /// جستجوی شی فرزند در یک شی پدر
        /// </summary>
        /// <typeparam name="T">نوع</typeparam>
        /// <param name="parent">پدر</param>
        /// <returns>فرزند پدر</returns>
        public T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            // Depth-first search. Each child is tested before its own descendants and before later
            // siblings, so the first T in that order wins; a null parent or no match gives null.
            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    // If the child is of the request type, return it
                    T childType = child as T;
                    if (childType != null)
                    {
                        return childType;
                    }

                    // Otherwise, recursively try to find it deeper in the visual tree
                    T potentialMatch = FindVisualChild<T>(child);
                    // A match deeper under an earlier child wins over a direct child that comes
                    // later.
                    if (potentialMatch != null)
                    {
                        return potentialMatch;
                    }
                }
            }

            // Not found
            return null;
        }

        #endregion

        #endregion

        #region menu 1 small functions 
        /// <summary>
        /// Once win2 has slid in, it takes active column 2 and win1 moves to column 1. A
        /// zero-length animation to Thickness(0) replaces each slide's held end value, because a
        /// finished animation keeps overriding a locally set Margin.
        /// </summary>
        private void Anim12_Completed(object sender, EventArgs e)
        {
            Grid.SetColumn(win2, 2);
            Grid.SetColumn(win1, 1);
            win2.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
            win1.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
        }


        /// <summary>
        /// Step 2 to 3: win3 becomes active in column 2 and win2 is parked in column 0; margins are
        /// cleared the same way as in Anim12_Completed.
        /// </summary>
        private void Anim23_Completed(object sender, EventArgs e)
        {
            Grid.SetColumn(win2, 0);
            Grid.SetColumn(win3, 2);
            win3.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
            win2.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
        }
        /// <summary>
        /// Back from 2 to 1: restores the starting layout, with win1 in column 2 and win2 in column
        /// 1.
        /// </summary>
        private void Anim21_Completed(object sender, EventArgs e)
        {
            Grid.SetColumn(win2, 1);
            Grid.SetColumn(win1, 2);
            win2.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
            win1.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
        }
        /// <summary>
        /// Back from 3 to 2: win2 returns to column 2 and win3 to column 0, as at start.
        /// </summary>
        private void Anim32_Completed(object sender, EventArgs e)
        {
            Grid.SetColumn(win2, 2);
            Grid.SetColumn(win3, 0);
            win3.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
            win2.BeginAnimation(MarginProperty, new ThicknessAnimation(new Thickness(0), new TimeSpan(0)));
        }
        #endregion

        #region datagrid loaing functions

        private void LoadNewDataTable_dg_nutrition(DataTable dt)
        {
            // SolverHelper arranges the table's columns by rationNutritionColumns before binding.
            // The column indexes used below come from those column definitions.
            SolverHelper.RationColumnArrangement(dt, rationNutritionColumns);
            dg_nutrition.ItemsSource = dt.DefaultView;
            // Deferred to the dispatcher so that the grid has processed the new source, and its
            // columns and row containers exist, before they are sized and the first row's cells
            // are looked up.
            dg_nutrition.Dispatcher.InvokeAsync(() =>
            {
                if (column_nutrition_name.visible)
                {
                    // Star widths share spare space by weight: name, price and percentage take 1
                    // each, and min and max take 0.5 each. With all five shown, weights total 4,
                    // so name gets 1/4 of the width.
                    dg_nutrition.Columns[column_nutrition_name.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (column_nutrition_price.visible)
                {
                    dg_nutrition.Columns[column_nutrition_price.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (column_nutrition_limit_min.visible)
                {
                    dg_nutrition.Columns[column_nutrition_limit_min.index].Width = new DataGridLength(.5, DataGridLengthUnitType.Star);
                }
                if (column_nutrition_limit_max.visible)
                {
                    dg_nutrition.Columns[column_nutrition_limit_max.index].Width = new DataGridLength(.5, DataGridLengthUnitType.Star);
                }
                if (column_nutrition_percentage.visible)
                {
                    dg_nutrition.Columns[column_nutrition_percentage.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (dg_nutrition.Items.Count > 0)
                {
                    // Row 0 is the label row. It is scrolled into view so its cells exist, then
                    // each cell is disabled, given zero height and hidden, while the row stays in
                    // the table.
                    dg_nutrition.ScrollIntoView(dg_nutrition.Items[0]);
                    for (int j = 0; j < dg_nutrition.Columns.Count; j++)
                    {
                        DataGridCell c = UI.getCell(dg_nutrition, 0, j);
                        c.IsEnabled = false;
                        c.Height = 0;
                        c.Visibility = Visibility.Hidden;
                    }
                }
            });

        }

        private void LoadNewDataTable_dg_need(DataTable dt)
        {
            // Same arrangement, binding and deferred sizing as LoadNewDataTable_dg_nutrition. Here
            // name, satisfied and value take weight 1, and min and max take 0.5.
            SolverHelper.RationColumnArrangement(dt, rationNeedColumns);
            dg_need.ItemsSource = dt.DefaultView;
            dg_need.Dispatcher.InvokeAsync(() =>
            {
                if (column_need_name.visible)
                {
                    dg_need.Columns[column_need_name.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (column_need_min.visible)
                {
                    dg_need.Columns[column_need_min.index].Width = new DataGridLength(.5, DataGridLengthUnitType.Star);
                }
                if (column_need_max.visible)
                {
                    dg_need.Columns[column_need_max.index].Width = new DataGridLength(.5, DataGridLengthUnitType.Star);
                }
                if (column_need_satisfied.visible)
                {
                    dg_need.Columns[column_need_satisfied.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (column_need_value.visible)
                {
                    dg_need.Columns[column_need_value.index].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
                if (dg_need.Items.Count > 0)
                {
                    // Hides the label row's cells here as well, so row 0 stays in the bound table
                    // but takes no visible height.
                    dg_need.ScrollIntoView(dg_need.Items[0]);
                    for (int j = 0; j < dg_need.Columns.Count; j++)
                    {
                        DataGridCell c = UI.getCell(dg_need, 0, j);
                        c.IsEnabled = false;
                        c.Height = 0;
                        c.Visibility = Visibility.Hidden;
                    }
                }
            });
        }

        private void updateSolveTechnique()
        {
            // rg_tech picks the family and current_amino_acid_type picks the basis. For example,
            // index 1 with type 1 gives ConfidenceDigestible. A type outside 0–2 leaves SlvTec as
            // it was.
            switch (rg_tech.SelectedIndex)
            {
                case 0:
                    switch (current_amino_acid_type)
                    {
                        case 0:
                            SlvTec = SolveTechniques.LinearTotal;
                            break;
                        case 1:
                            SlvTec = SolveTechniques.LinearDigestible;
                            break;
                        case 2:
                            SlvTec = SolveTechniques.LinearOthers;
                            break;
                    }
                    // Passing true to disableProbabilityInput enables the probability box, so only
                    // the linear family turns it off.
                    disableProbabilityInput(false);
                    break;
                case 1:
                    switch (current_amino_acid_type)
                    {
                        case 0:
                            SlvTec = SolveTechniques.ConfidenceLinear;
                            break;
                        case 1:
                            SlvTec = SolveTechniques.ConfidenceDigestible;
                            break;
                        case 2:
                            SlvTec = SolveTechniques.ConfidenceOthers;
                            break;
                    }
                    // Confidence techniques use the probability percentage, so its box is enabled.
                    disableProbabilityInput(true);
                    break;
                case 2:
                    switch (current_amino_acid_type)
                    {
                        case 0:
                            SlvTec = SolveTechniques.NonLinearTotal;
                            break;
                        case 1:
                            SlvTec = SolveTechniques.NonLinearDigestible;
                            break;
                        case 2:
                            SlvTec = SolveTechniques.NonLinearOthers;
                            break;
                    }
                    // Non-linear techniques also enable the probability box.
                    disableProbabilityInput(true);
                    break;
            }
            return;
        }

        private DataTable SIDFiltering(DataTable dt, int index)
        {
            List<string> colmns = new List<string>();
            // First pass: list the columns to drop by amino-acid basis. With type 1, the total
            // versions are listed, named by removing " SID " from each "SID %" column, so "X SID
            // %" gives "X %". With type 0, the "SID %" columns themselves are listed.
            switch (current_amino_acid_type)
            {
                #region amino acids filter
                case 1:
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (dt.Columns[i].ColumnName.Contains("SID %"))
                        {
                            colmns.Add(dt.Columns[i].ColumnName.Replace(" SID ", " "));
                        }
                    }
                    break;
                case 0:
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (dt.Columns[i].ColumnName.Contains("SID %"))
                        {
                            colmns.Add(dt.Columns[i].ColumnName);
                        }
                    }
                    break;
                default:
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (dt.Columns[i].ColumnName.Contains("SID %"))
                        {
                            colmns.Add(dt.Columns[i].ColumnName);
                        }

                        if (dt.Columns[i].ColumnName.Contains("SID %"))
                        {
                            colmns.Add(dt.Columns[i].ColumnName.Replace(" SID ", " "));
                        }
                    }
                    break;
                #endregion
            }
            // With protein type 1, the total crude protein column is dropped as well, when it
            // exists.
            if ((current_protein_type == 1) && (dt.Columns.Contains("پروتئین خام کل %")))
            {
                colmns.Add("پروتئین خام کل %");
            }
            foreach (var col in colmns)
            {
                // Names that are not present are skipped, since a derived total name may have no
                // matching column.
                if (dt.Columns.Contains(col))
                {
                    dt.Columns.Remove(col);
                }
            }
            colmns.Clear();
            // Second pass, from column index on: any double column whose every cell is DBNull or 0
            // is dropped. A column holding 0, DBNull, 0 is removed; one holding 0, 0.2 stays.
            // Columns of other types are never dropped here.
            for (int i = index; i < dt.Columns.Count; i++)
            {
                bool isEmpty = true;
                if (dt.Columns[i].DataType == typeof(double))
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        if ((dt.Rows[j][i] != DBNull.Value) && (((double)dt.Rows[j][i]) != 0))
                        {
                            isEmpty = false;
                            break;
                        }
                    }

                    if (isEmpty)
                    {
                        // Names are collected first and removed after the loop, so removing a
                        // column does not shift the indexes still being scanned.
                        colmns.Add(dt.Columns[i].ColumnName);
                    }
                }
            }
            foreach (var col in colmns)
            {
                dt.Columns.Remove(col);
            }
            // The table passed in is changed in place and also returned.
            return dt;
        }

        private void FeedDataGridLoad()
        {
            return;
        }

        /// <summary>
        /// پر کردن اطلاعات نیازی دلخواه
        /// </summary>
        public void NeedsDataGridLoad()
        {
            // Constants.Deserial turns each embedded byte array into a DataTable. These three
            // grids bind its DefaultView directly, without the column arrangement done by the
            // LoadNewDataTable_ methods.
            dtg_need_solve.ItemsSource = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 227, 22, 230, 226, 40, 46, 201, 79, 206, 136, 207, 76, 17, 96, 17, 17, 230, 226, 191, 217, 118, 99, 249, 205, 86, 133, 27, 155, 111, 118, 220, 238, 185, 217, 46, 192, 8, 18, 4, 242, 218, 20, 110, 238, 187, 177, 17, 40, 187, 30, 40, 200, 9, 20, 228, 190, 217, 118, 179, 227, 198, 78, 144, 202, 54, 176, 42, 185, 155, 173, 55, 54, 222, 88, 123, 179, 229, 102, 187, 194, 141, 53, 183, 123, 128, 170, 219, 21, 64, 138, 128, 204, 205, 183, 123, 128, 106, 164, 57, 14, 41, 11, 137, 3, 21, 45, 191, 177, 89, 193, 216, 192, 66, 65, 87, 225, 214, 122, 160, 33, 91, 110, 172, 186, 221, 35, 201, 0, 5, 74, 108, 64, 157, 29, 55, 54, 105, 49, 200, 240, 0, 0, 43, 44, 212, 19, 160, 0, 0, 0 }).DefaultView;

            dtg_4_energy_need.ItemsSource = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 117, 81, 61, 72, 2, 97, 24, 214, 169, 188, 44, 44, 29, 138, 36, 190, 134, 192, 35, 26, 172, 136, 10, 228, 187, 32, 48, 199, 104, 10, 92, 218, 106, 203, 177, 54, 67, 237, 18, 65, 218, 170, 177, 192, 159, 6, 143, 235, 150, 38, 7, 163, 37, 26, 218, 124, 191, 115, 114, 104, 208, 169, 130, 154, 123, 223, 239, 180, 174, 162, 15, 14, 238, 158, 231, 121, 159, 247, 249, 158, 27, 10, 42, 113, 40, 139, 28, 152, 246, 89, 171, 192, 196, 17, 148, 161, 34, 50, 76, 100, 225, 90, 190, 234, 34, 211, 42, 128, 37, 178, 12, 110, 81, 120, 12, 38, 202, 34, 118, 181, 85, 16, 25, 161, 51, 187, 138, 96, 134, 64, 53, 224, 11, 5, 149, 176, 168, 131, 41, 116, 28, 46, 161, 34, 199, 160, 134, 124, 22, 101, 232, 57, 35, 21, 1, 156, 203, 195, 141, 200, 35, 187, 149, 88, 239, 161, 33, 90, 136, 152, 46, 114, 191, 152, 49, 92, 158, 7, 75, 178, 110, 124, 24, 109, 103, 25, 88, 110, 19, 92, 107, 66, 137, 76, 228, 114, 183, 201, 37, 221, 240, 143, 249, 56, 166, 163, 48, 58, 93, 134, 22, 253, 96, 3, 255, 160, 58, 221, 249, 143, 19, 238, 70, 172, 142, 65, 117, 145, 166, 78, 93, 172, 134, 93, 90, 216, 163, 193, 108, 172, 26, 42, 44, 186, 188, 58, 207, 34, 140, 202, 177, 13, 40, 179, 37, 54, 199, 168, 105, 76, 136, 89, 168, 60, 187, 202, 250, 67, 106, 207, 197, 79, 53, 18, 132, 87, 119, 16, 5, 139, 49, 92, 223, 35, 180, 223, 25, 251, 194, 6, 229, 148, 217, 251, 154, 194, 108, 22, 62, 230, 247, 191, 6, 131, 234, 197, 88, 150, 212, 76, 250, 60, 116, 158, 74, 218, 168, 154, 44, 54, 222, 119, 23, 181, 9, 137, 120, 94, 248, 116, 76, 105, 94, 237, 199, 186, 92, 69, 34, 146, 44, 118, 121, 244, 226, 156, 206, 43, 95, 73, 73, 238, 153, 175, 181, 15, 67, 181, 120, 251, 141, 39, 250, 200, 166, 35, 254, 224, 219, 27, 146, 235, 240, 29, 71, 243, 192, 247, 22, 228, 25, 208, 82, 125, 241, 193, 29, 105, 27, 247, 60, 237, 117, 172, 59, 252, 196, 43, 131, 68, 30, 249, 169, 23, 167, 112, 180, 201, 195, 254, 79, 66, 87, 106, 161, 187, 2, 0, 0 }).DefaultView;

            dtg_feed_solve.ItemsSource = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 146, 187, 78, 227, 80, 16, 134, 195, 69, 8, 12, 66, 71, 10, 90, 132, 136, 208, 17, 55, 65, 1, 98, 159, 0, 16, 13, 5, 143, 129, 144, 224, 41, 200, 42, 113, 140, 148, 39, 160, 7, 39, 135, 128, 113, 28, 144, 160, 160, 225, 186, 203, 93, 219, 204, 196, 221, 150, 91, 209, 65, 131, 196, 63, 198, 129, 184, 0, 23, 182, 142, 231, 251, 255, 153, 51, 51, 221, 105, 107, 140, 109, 114, 57, 175, 57, 207, 14, 185, 228, 105, 156, 28, 206, 133, 69, 46, 104, 218, 195, 63, 159, 220, 122, 89, 181, 244, 165, 173, 214, 213, 101, 213, 142, 111, 39, 255, 66, 56, 79, 70, 117, 225, 212, 75, 6, 212, 97, 88, 164, 93, 232, 77, 68, 182, 173, 68, 232, 160, 213, 65, 251, 48, 48, 234, 116, 100, 32, 37, 207, 230, 195, 220, 112, 106, 98, 107, 40, 51, 104, 141, 212, 203, 72, 93, 65, 186, 156, 164, 10, 216, 129, 133, 171, 195, 90, 120, 160, 201, 131, 234, 128, 60, 117, 22, 235, 156, 191, 162, 219, 22, 93, 154, 124, 228, 59, 102, 91, 215, 61, 81, 112, 33, 44, 170, 243, 152, 11, 255, 11, 231, 10, 151, 33, 132, 255, 173, 11, 145, 211, 83, 90, 234, 69, 213, 14, 219, 120, 219, 234, 34, 22, 44, 189, 138, 160, 36, 130, 31, 13, 18, 151, 167, 170, 80, 90, 47, 46, 44, 169, 203, 24, 93, 123, 17, 180, 252, 94, 131, 160, 100, 80, 229, 246, 135, 229, 213, 59, 183, 254, 243, 89, 56, 211, 92, 3, 174, 154, 163, 64, 154, 166, 57, 139, 171, 102, 163, 78, 253, 78, 52, 101, 71, 4, 253, 245, 50, 60, 75, 50, 19, 50, 250, 83, 166, 254, 196, 108, 106, 67, 216, 138, 176, 51, 84, 138, 205, 155, 36, 20, 72, 74, 228, 153, 160, 10, 218, 84, 211, 84, 195, 109, 124, 41, 112, 82, 93, 39, 18, 238, 138, 73, 7, 219, 156, 199, 124, 111, 18, 254, 123, 18, 234, 229, 19, 242, 101, 72, 176, 246, 184, 160, 110, 27, 200, 211, 44, 16, 79, 16, 139, 179, 112, 55, 200, 92, 85, 119, 141, 81, 165, 231, 17, 222, 151, 240, 104, 52, 83, 35, 251, 21, 181, 147, 157, 143, 53, 195, 56, 142, 240, 70, 231, 212, 125, 162, 42, 95, 132, 227, 95, 238, 70, 109, 186, 121, 61, 30, 18, 235, 81, 253, 126, 173, 130, 79, 221, 99, 66, 23, 12, 101, 122, 222, 0, 168, 66, 124, 183, 10, 3, 0, 0 }).DefaultView;

            DataTable ingredientLabels = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 205, 151, 93, 104, 92, 69, 20, 199, 247, 22, 77, 219, 53, 202, 197, 13, 42, 54, 166, 163, 181, 176, 65, 148, 196, 74, 176, 138, 204, 108, 171, 212, 149, 42, 108, 251, 96, 86, 125, 104, 140, 138, 235, 83, 242, 24, 125, 217, 45, 187, 155, 77, 8, 148, 66, 31, 76, 125, 73, 63, 232, 102, 215, 146, 245, 230, 70, 200, 246, 161, 104, 253, 172, 166, 165, 210, 74, 231, 238, 138, 68, 193, 7, 63, 208, 190, 88, 21, 43, 248, 63, 115, 239, 220, 123, 147, 182, 38, 20, 108, 51, 144, 228, 127, 207, 204, 156, 153, 223, 156, 153, 51, 147, 91, 98, 209, 141, 78, 81, 150, 157, 2, 115, 10, 78, 73, 150, 101, 141, 225, 171, 228, 228, 155, 99, 206, 48, 147, 83, 176, 89, 178, 220, 168, 152, 70, 91, 44, 186, 42, 243, 138, 121, 19, 254, 182, 192, 58, 237, 20, 149, 109, 141, 179, 27, 77, 11, 178, 106, 174, 197, 215, 35, 80, 150, 60, 42, 235, 76, 30, 84, 126, 225, 71, 78, 47, 229, 155, 124, 110, 67, 85, 81, 90, 141, 183, 155, 99, 204, 217, 141, 198, 147, 78, 158, 145, 95, 37, 85, 39, 105, 99, 154, 114, 22, 13, 135, 165, 133, 102, 241, 70, 5, 158, 242, 78, 137, 53, 42, 52, 20, 25, 59, 213, 52, 218, 157, 227, 210, 130, 251, 170, 60, 130, 22, 69, 140, 165, 16, 27, 21, 248, 220, 168, 90, 152, 232, 55, 10, 136, 81, 212, 238, 76, 62, 233, 89, 219, 104, 64, 216, 74, 78, 113, 81, 205, 237, 24, 124, 84, 218, 170, 54, 108, 191, 21, 110, 31, 96, 210, 14, 59, 193, 176, 150, 60, 66, 78, 212, 224, 97, 39, 7, 137, 240, 50, 231, 119, 97, 118, 52, 153, 18, 193, 208, 64, 11, 106, 205, 171, 88, 75, 196, 124, 153, 39, 140, 13, 219, 113, 76, 180, 228, 228, 104, 77, 67, 181, 2, 107, 105, 99, 29, 107, 172, 129, 165, 150, 147, 172, 251, 209, 199, 30, 102, 113, 138, 74, 161, 81, 147, 101, 214, 195, 30, 100, 42, 60, 69, 154, 11, 45, 94, 163, 194, 116, 167, 78, 207, 75, 43, 45, 35, 153, 128, 238, 90, 162, 88, 152, 90, 232, 251, 54, 26, 223, 237, 230, 219, 214, 168, 94, 150, 247, 213, 129, 185, 217, 248, 177, 130, 88, 203, 26, 45, 47, 166, 101, 171, 54, 235, 162, 45, 242, 61, 124, 85, 205, 19, 27, 238, 54, 186, 239, 141, 80, 217, 127, 70, 196, 91, 187, 149, 124, 161, 34, 54, 239, 31, 167, 114, 143, 72, 184, 226, 36, 79, 110, 82, 229, 35, 158, 210, 34, 237, 138, 179, 188, 111, 182, 163, 240, 115, 106, 246, 52, 207, 188, 213, 54, 181, 237, 187, 55, 207, 241, 65, 229, 39, 114, 134, 15, 253, 146, 162, 202, 31, 121, 206, 88, 79, 109, 58, 190, 230, 35, 134, 235, 178, 194, 247, 26, 23, 227, 47, 237, 57, 241, 251, 37, 62, 110, 184, 61, 247, 241, 3, 158, 202, 243, 138, 161, 189, 89, 126, 143, 186, 225, 250, 179, 120, 251, 186, 232, 6, 96, 23, 113, 32, 40, 84, 216, 243, 182, 83, 194, 82, 150, 89, 115, 166, 105, 19, 177, 37, 223, 151, 53, 243, 171, 128, 176, 116, 214, 39, 124, 125, 66, 108, 86, 34, 251, 148, 72, 96, 6, 152, 198, 42, 145, 220, 161, 56, 230, 121, 202, 229, 249, 150, 167, 105, 252, 182, 169, 223, 120, 223, 107, 170, 92, 228, 25, 151, 121, 181, 24, 140, 158, 63, 52, 240, 68, 244, 111, 62, 228, 138, 213, 34, 103, 184, 253, 47, 129, 240, 48, 44, 231, 15, 205, 131, 112, 144, 196, 192, 15, 62, 225, 57, 159, 112, 31, 8, 93, 183, 17, 97, 121, 182, 195, 32, 212, 11, 14, 194, 152, 58, 105, 199, 176, 209, 26, 53, 98, 115, 134, 155, 99, 230, 199, 1, 81, 243, 39, 159, 168, 235, 67, 143, 8, 37, 161, 69, 82, 139, 148, 22, 105, 45, 250, 180, 200, 104, 49, 168, 197, 144, 22, 57, 67, 171, 17, 95, 237, 53, 84, 24, 111, 126, 70, 140, 251, 182, 3, 190, 170, 248, 202, 242, 85, 221, 87, 32, 106, 167, 205, 252, 125, 150, 88, 242, 116, 32, 144, 19, 176, 145, 189, 227, 108, 126, 18, 160, 109, 255, 199, 71, 123, 199, 214, 104, 207, 138, 69, 104, 31, 244, 138, 148, 22, 105, 45, 174, 29, 77, 171, 107, 66, 187, 67, 51, 169, 188, 172, 210, 19, 123, 122, 235, 118, 243, 211, 0, 234, 141, 63, 125, 168, 135, 106, 222, 25, 75, 63, 239, 65, 101, 119, 138, 255, 37, 94, 203, 133, 114, 247, 226, 38, 177, 0, 42, 166, 160, 22, 102, 93, 243, 51, 159, 40, 219, 253, 135, 79, 180, 229, 93, 47, 76, 187, 118, 44, 14, 211, 127, 16, 77, 244, 138, 235, 27, 38, 189, 3, 67, 153, 214, 75, 152, 101, 36, 196, 207, 175, 152, 16, 81, 174, 211, 225, 90, 140, 214, 35, 150, 133, 150, 237, 18, 64, 187, 19, 119, 53, 174, 30, 122, 28, 200, 42, 11, 0, 205, 147, 1, 85, 100, 228, 198, 83, 101, 183, 44, 143, 42, 162, 2, 214, 37, 39, 189, 128, 133, 224, 252, 91, 49, 46, 143, 34, 69, 206, 48, 57, 131, 83, 103, 209, 246, 236, 52, 191, 88, 97, 65, 12, 246, 231, 227, 98, 73, 220, 22, 60, 16, 10, 120, 184, 125, 185, 178, 98, 22, 64, 100, 183, 94, 1, 226, 185, 133, 105, 131, 94, 41, 22, 93, 207, 8, 87, 205, 25, 54, 231, 66, 48, 23, 248, 141, 135, 185, 192, 117, 68, 230, 249, 146, 17, 137, 58, 57, 236, 45, 122, 116, 77, 155, 167, 66, 207, 137, 88, 194, 3, 249, 166, 175, 61, 225, 130, 204, 77, 121, 169, 111, 87, 191, 72, 158, 154, 163, 114, 159, 8, 64, 84, 194, 95, 219, 47, 220, 231, 196, 175, 3, 34, 163, 44, 245, 23, 133, 11, 50, 209, 47, 134, 212, 251, 162, 63, 131, 231, 132, 251, 228, 120, 85, 140, 24, 202, 102, 247, 136, 48, 136, 170, 125, 121, 15, 78, 146, 242, 241, 87, 239, 85, 182, 150, 234, 187, 126, 140, 242, 195, 253, 234, 133, 84, 165, 39, 169, 186, 158, 240, 186, 215, 255, 61, 224, 34, 174, 227, 55, 242, 187, 121, 122, 197, 158, 158, 37, 147, 69, 235, 191, 130, 173, 153, 86, 116, 13, 0, 0 });

            // The list is cleared first, so calling this again replaces the ingredient entries
            // instead of adding more.
            lbx_chosenList.Items.Clear();
            foreach (DataRow ingredientLabel in ingredientLabels.Rows)
            {
                ListBoxItem lbi = new ListBoxItem()
                {
                    VerticalContentAlignment = VerticalAlignment.Top,
                };
                // Each row becomes one list entry: column 0 as the shown text and column 1 as the
                // Tag.
                lbi.Content = ingredientLabel[0].ToString();
                lbi.Tag = ingredientLabel[1].ToString();
                lbx_chosenList.Items.Add(lbi);
            }

            DataTable dtNeed = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 83, 77, 107, 19, 81, 20, 77, 104, 165, 58, 70, 9, 105, 22, 146, 134, 242, 6, 20, 242, 40, 13, 157, 73, 105, 18, 161, 78, 252, 128, 234, 82, 221, 230, 7, 184, 212, 173, 59, 37, 31, 67, 8, 116, 171, 46, 21, 242, 181, 232, 56, 166, 139, 226, 162, 139, 138, 27, 113, 225, 174, 239, 77, 86, 93, 8, 90, 17, 84, 84, 92, 122, 238, 155, 121, 142, 105, 161, 15, 2, 119, 102, 206, 185, 247, 156, 243, 110, 206, 206, 27, 203, 178, 49, 233, 138, 177, 24, 49, 217, 148, 174, 232, 11, 15, 133, 120, 45, 94, 78, 186, 76, 182, 240, 169, 47, 94, 209, 163, 232, 79, 186, 147, 110, 58, 153, 157, 55, 140, 96, 40, 155, 147, 174, 108, 201, 182, 122, 78, 137, 1, 112, 219, 255, 189, 89, 210, 76, 217, 38, 30, 139, 27, 48, 49, 18, 253, 144, 205, 196, 182, 240, 64, 56, 3, 66, 78, 19, 216, 49, 6, 190, 47, 24, 201, 171, 153, 228, 181, 92, 242, 186, 153, 80, 231, 74, 141, 135, 197, 197, 90, 126, 193, 216, 64, 199, 150, 240, 131, 39, 36, 249, 49, 186, 12, 100, 131, 76, 140, 84, 233, 134, 6, 101, 147, 137, 29, 0, 219, 194, 7, 172, 16, 12, 33, 161, 33, 93, 22, 12, 241, 178, 65, 47, 121, 102, 214, 174, 218, 43, 225, 136, 15, 189, 104, 4, 10, 140, 200, 203, 93, 225, 35, 158, 145, 232, 133, 210, 183, 200, 5, 200, 152, 116, 41, 115, 202, 94, 41, 174, 90, 38, 175, 111, 238, 253, 186, 183, 90, 227, 186, 0, 49, 141, 33, 29, 228, 208, 1, 233, 238, 173, 27, 0, 39, 173, 200, 196, 55, 135, 235, 2, 192, 44, 9, 6, 204, 69, 136, 49, 120, 118, 165, 88, 177, 205, 131, 135, 217, 173, 141, 131, 67, 135, 175, 27, 251, 47, 238, 175, 31, 18, 62, 3, 75, 29, 186, 183, 35, 232, 146, 137, 217, 133, 250, 38, 208, 186, 0, 250, 28, 196, 46, 49, 49, 142, 128, 51, 86, 209, 50, 159, 61, 165, 243, 221, 225, 186, 32, 21, 112, 232, 139, 30, 169, 80, 62, 255, 245, 93, 43, 155, 15, 212, 244, 143, 14, 215, 133, 82, 241, 156, 130, 159, 214, 140, 230, 149, 200, 227, 79, 135, 135, 226, 127, 16, 250, 2, 66, 163, 48, 92, 74, 158, 244, 31, 153, 112, 103, 103, 177, 249, 229, 246, 167, 169, 9, 233, 227, 88, 139, 194, 14, 177, 127, 180, 203, 223, 33, 214, 165, 203, 156, 238, 91, 174, 198, 249, 221, 84, 213, 231, 80, 11, 156, 2, 185, 139, 4, 93, 249, 136, 86, 40, 230, 216, 209, 101, 22, 222, 107, 253, 239, 136, 83, 195, 66, 141, 177, 76, 30, 11, 176, 111, 98, 192, 172, 202, 101, 155, 21, 24, 237, 66, 224, 137, 62, 91, 99, 203, 140, 214, 13, 121, 192, 35, 237, 74, 48, 100, 154, 196, 41, 120, 187, 88, 53, 85, 231, 250, 92, 141, 151, 212, 153, 163, 61, 73, 209, 42, 17, 14, 23, 117, 82, 224, 6, 174, 220, 139, 81, 86, 217, 124, 67, 246, 247, 222, 58, 92, 23, 64, 157, 39, 91, 225, 92, 133, 156, 193, 98, 228, 18, 17, 244, 171, 190, 113, 149, 195, 105, 53, 216, 7, 40, 145, 35, 231, 118, 236, 92, 23, 64, 45, 34, 161, 49, 126, 126, 252, 7, 19, 30, 109, 31, 98, 24, 135, 82, 74, 101, 19, 57, 33, 172, 125, 135, 235, 34, 159, 250, 11, 249, 98, 164, 242, 98, 4, 0, 0 });
            // Row 0 is removed before binding here, whereas the LoadNewDataTable_ methods keep
            // that row and hide its cells.
            dtNeed.Rows.RemoveAt(0);
            dg_need.ItemsSource = dtNeed.DefaultView;

            DataTable dgNutrition = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 82, 63, 104, 19, 81, 24, 55, 136, 129, 92, 131, 84, 82, 45, 36, 17, 30, 49, 74, 31, 104, 189, 86, 51, 57, 220, 213, 86, 80, 136, 184, 138, 131, 136, 136, 136, 163, 147, 99, 35, 185, 203, 9, 25, 116, 180, 155, 131, 166, 119, 4, 211, 244, 162, 96, 7, 39, 23, 113, 145, 138, 240, 189, 59, 68, 237, 166, 32, 40, 14, 117, 176, 224, 239, 123, 119, 105, 226, 226, 27, 238, 120, 239, 253, 254, 124, 239, 251, 125, 19, 5, 227, 168, 114, 169, 163, 28, 161, 28, 229, 81, 135, 122, 2, 59, 79, 53, 227, 182, 106, 9, 122, 134, 179, 62, 117, 34, 127, 50, 51, 85, 48, 14, 170, 123, 56, 118, 40, 16, 51, 20, 0, 228, 0, 234, 202, 201, 28, 174, 140, 200, 87, 14, 46, 93, 213, 210, 208, 60, 173, 198, 109, 26, 140, 157, 44, 81, 15, 82, 207, 181, 1, 133, 224, 55, 216, 13, 38, 255, 55, 22, 76, 19, 212, 133, 90, 31, 74, 185, 169, 146, 145, 89, 56, 176, 71, 175, 170, 93, 204, 44, 86, 50, 75, 50, 217, 158, 182, 203, 37, 35, 75, 107, 32, 6, 9, 98, 229, 157, 45, 215, 238, 220, 122, 248, 253, 120, 157, 239, 142, 160, 72, 151, 186, 240, 105, 178, 71, 168, 60, 168, 118, 68, 60, 136, 67, 49, 172, 46, 33, 122, 239, 109, 249, 225, 238, 215, 99, 115, 151, 207, 50, 177, 0, 111, 143, 54, 148, 43, 162, 30, 83, 84, 43, 110, 39, 192, 248, 155, 45, 75, 39, 63, 86, 179, 141, 28, 3, 203, 132, 251, 173, 101, 134, 52, 197, 9, 193, 189, 194, 123, 60, 229, 114, 35, 18, 70, 125, 199, 150, 55, 245, 218, 178, 192, 56, 52, 132, 226, 225, 180, 206, 48, 33, 206, 47, 214, 19, 236, 237, 223, 67, 245, 39, 150, 46, 131, 177, 20, 160, 210, 167, 255, 136, 46, 207, 109, 219, 242, 143, 255, 115, 243, 226, 245, 7, 214, 88, 25, 120, 111, 147, 66, 206, 76, 160, 221, 161, 110, 249, 88, 107, 78, 233, 181, 205, 140, 233, 200, 135, 234, 42, 207, 2, 226, 29, 241, 210, 78, 223, 183, 229, 225, 43, 55, 206, 124, 186, 244, 133, 193, 38, 135, 171, 229, 199, 56, 200, 180, 167, 157, 102, 168, 139, 102, 13, 4, 167, 79, 125, 174, 81, 142, 44, 223, 62, 62, 247, 226, 215, 206, 107, 86, 201, 98, 52, 156, 200, 31, 57, 88, 181, 171, 27, 23, 242, 155, 124, 183, 95, 189, 162, 62, 167, 5, 113, 204, 72, 138, 249, 97, 21, 247, 154, 179, 243, 21, 254, 200, 149, 71, 188, 222, 48, 218, 80, 13, 88, 5, 40, 99, 61, 141, 175, 176, 80, 220, 103, 206, 154, 230, 124, 37, 249, 165, 205, 185, 198, 232, 170, 142, 61, 224, 161, 215, 237, 86, 222, 238, 8, 34, 175, 151, 248, 186, 195, 116, 81, 49, 59, 214, 216, 177, 150, 78, 217, 103, 171, 156, 255, 11, 71, 76, 8, 10, 55, 3, 0, 0 });
            // The nutrition table also loses row 0 before binding.
            dgNutrition.Rows.RemoveAt(0);

            dg_nutrition.ItemsSource = dgNutrition.DefaultView;
            // Widens the energy columns once the data is in place.
            ShowBrdEdr();
        }

        private void ShowBrdEdr()
        {
            // A MinWidth of 0 means the columns have not been widened yet, so the storyboards run
            // only then. Later calls, once col_edr is wider, do nothing.
            if (col_edr.MinWidth == 0)
            {
                animation_edr.From = 0;
                // Both columns grow to the same Constants.Width_dtg_edr over the shared 500 ms
                // ease-out.
                animation_edr.To = Constants.Width_dtg_edr;
                st_brd_edr.Begin();

                animation_4energy.From = 0;
                animation_4energy.To = Constants.Width_dtg_edr;
                st_brd_4energy.Begin();
            }
        }

        private DataTable win3SolverDataGridSchemeCreator(List<RationColumn> columns)
        {
            // Builds an empty table with one column per visible definition, typed by the runtime
            // type of that definition's label. SolverHelper then adds the label row and arranges
            // the columns.
            DataTable data = new DataTable();
            foreach (var col in columns)
            {
                if (col.visible)
                {
                    data.Columns.Add(col.title, col.label.GetType());
                }
            }
            // The label row is added through SolverHelper before the columns are arranged.
            SolverHelper.createIfNotExistLabelRow(data, columns);
            SolverHelper.RationColumnArrangement(data, columns);
            return data;

        }
        #endregion

        #region menu 2  small functions
        private void disableProbabilityInput(bool enable)
        {
            // Passing true turns the box on, despite the method's name.
            txt_probability_percent.textbox.IsEnabled = enable;
            // UI.StylishIsEnabled keeps the box's look in step with its enabled state.
            UI.StylishIsEnabled(txt_probability_percent, enable);
        }
        #endregion

        #region menu 3 small functions 

        #region page management 
        private void hideAndResetPageAndErrorPanel(System.Data.DataTable dtNutrition, System.Data.DataTable dtNeed)
        {
            // Restores the default result strings so that a new solve does not show the previous
            // dcad or goal.
            goal = "0";
            dcad = "0";
            //reset error panel
            brdErrors.Visibility = System.Windows.Visibility.Hidden;
            // Clearing the items empties the error list that showErrorPanel checks.
            list_box_Error.Items.Clear();
            // Set to null rather than an empty list, so SolutionResults gets no ratios until
            // lysinDetails runs again.
            this.idealAminoAcidsSolutionResults = null;
            //reset save new formulation button
            ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
            // Saving stays off until a new solve result exists.
            tsd.btn_Save.IsEnabled = false;

            //reset formulation state             
            if (PelriBex.Domain.Constants.column_nutrition_percentage.visible)
            {
                // Starts at 1 so that row 0, the label row, is left unchanged.
                for (int i = 1; i < dtNutrition.Rows.Count; i++)
                {
                    dtNutrition.Rows[i][PelriBex.Domain.Constants.column_nutrition_percentage.index] = 0;
                }
            }
            if (PelriBex.Domain.Constants.column_need_satisfied.visible)
            {
                for (int i = 1; i < dtNeed.Rows.Count; i++)
                {
                    // Satisfied values are set to 0 from row 1 on, again leaving the label row
                    // alone.
                    dtNeed.Rows[i][PelriBex.Domain.Constants.column_need_satisfied.index] = 0;
                }
            }
            // Limit colours are cleared only when both bound columns are shown, because both
            // indexes are passed together.
            if (PelriBex.Domain.Constants.column_nutrition_limit_min.visible
                && PelriBex.Domain.Constants.column_nutrition_limit_max.visible)
            {
                clearRowDataGridColors(dg_nutrition, new int[2] {
                    PelriBex.Domain.Constants.column_nutrition_limit_min.index,
                    PelriBex.Domain.Constants.column_nutrition_limit_max.index
                });
            }
            if (PelriBex.Domain.Constants.column_need_min.visible
                && PelriBex.Domain.Constants.column_need_max.visible)
            {
                clearRowDataGridColors(dg_need, new int[2] {
                    PelriBex.Domain.Constants.column_need_min.index,
                    PelriBex.Domain.Constants.column_need_max.index
                });
            }
            // Rebinding reapplies the column widths and hides row 0 again.
            LoadNewDataTable_dg_need(dtNeed);
            LoadNewDataTable_dg_nutrition(dtNutrition);
        }
        #endregion

        #region error panel

        private void showErrorPanel()
        {
            // With errors, the panel is shown and fades in; otherwise a timed message next to
            // btn_Solve says there are no error reports.
            if ((list_box_Error.Items.Count > 0))
            {
                ((Win)Application.Current.MainWindow).Errors.Visibility = Visibility.Visible;
                brdErrors.Visibility = System.Windows.Visibility.Visible;
                brdErrors.BeginAnimation(OpacityProperty, Win.errorshow);
            }
            // no errors show a modal dialog message
            else
            {
                new DialogBox(DialogBoxMode.TimerMessage, btn_Solve, new Point(-100, 0))
                    .ShowDialogBox("گزارش خطایی وجود ندارد.");
            }

        }
        private void changeColorAndListError(DataGrid dg, int columnMinIndex, int columnMaxIndex, int row, DataGridRow dataGridRow, DataRow dataRow, string massage, System.Windows.Media.SolidColorBrush color)
        {
            // An index of -1 skips that bound. A cell is coloured only when its row has a
            // non-blank value there, so an unset limit stays uncoloured.
            if (columnMinIndex != -1)
            {
                if (!string.IsNullOrEmpty(dataRow[columnMinIndex].ToString().Trim()))
                {
                    // GetCell may scroll the grid to generate the cell, and a null result leaves
                    // that cell uncoloured.
                    System.Windows.Controls.DataGridCell cell = GetCell(dg, row, columnMinIndex);
                    if (cell != null)
                    {
                        cell.Background = color;
                    }
                }
            }
            if (columnMaxIndex != -1)
            {
                if (!string.IsNullOrEmpty(dataRow[columnMaxIndex].ToString().Trim()))
                {
                    System.Windows.Controls.DataGridCell cell = GetCell(dg, row, columnMaxIndex);
                    if (cell != null)
                    {
                        cell.Background = color;
                    }
                }
            }

            // An entry is listed only when both rows are given, because
            // list_box_Error_SelectionChanged scrolls to the stored DataGridRow.
            if ((dataRow != null) && (dataGridRow != null))
            {
                list_box_Error.Items.Add(new Error()
                {
                    dataGridRow = dataGridRow,
                    Text = massage,
                    Color = color
                });
            }
        }
        public DataGridCell GetCell(DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            // With virtualization, a row that is off screen has no container. UpdateLayout and
            // ScrollIntoView force one to be generated before the second lookup.
            var rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);

            if (rowContainer == null)
            {
                dataGrid.UpdateLayout();
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }

            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);

                // A row whose template has not been applied yet has no presenter; ApplyTemplate
                // builds it.
                if (presenter == null)
                {
                    rowContainer.ApplyTemplate();
                    presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                if (presenter != null)
                {
                    var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);

                    // Cells can also be virtualized by column, so the grid scrolls to that column
                    // and tries again. Null is returned if that still fails.
                    if (cell == null)
                    {
                        dataGrid.ScrollIntoView(rowContainer.Item, dataGrid.Columns[columnIndex]);
                        cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                    }

                    return cell;
                }
            }

            return null;
        }

        #endregion
        /// <summary>
        /// پاک کردن رنگ سلول های داده گرید
        /// </summary>
        private void clearRowDataGridColors(DataGrid dg, int[] columns)
        {
            try
            {
                // Takes the row count from the bound DataView's table, including label row 0. Any
                // exception ends the loops silently, so cells not yet reached keep their colour.
                for (int i = 0; i < ((DataView)dg.ItemsSource).Table.Rows.Count; i++)
                {
                    for (int j = 0; j < columns.Length; j++)
                    {
                        DataGridCell cell = UI.getCell(dg, i, columns[j]);
                        if (cell != null)
                        {
                            // Transparent rather than a cleared value, so the cell shows the row's
                            // background again.
                            cell.Background = System.Windows.Media.Brushes.Transparent;
                        }
                    }
                }
            }
            catch { }
            return;
        }
        public string calcDcad(double na = 0, double cl = 0, double k = 0)
        {
            // Each input is scaled by 10000 and divided by its own divisor, and chlorine is
            // negated. The sum is rounded to one decimal, and the sign is written after the
            // number. Example: na 0.16, cl 0.2 and k 0.8 give 69.565 − 56.338 + 204.604 = 217.83,
            // returned as "217.8+".
            na *= 10000;
            na /= 23d;
            k *= 10000;
            k /= 39.1d;
            cl *= -10000;
            cl /= 35.5d;
            double res = Math.Round((na + k + cl), 1);
            if (res > 0)
            {
                return res.ToString() + "+";
            }
            // Zero is not positive, so it comes back as "0-". A negative result loses its minus
            // sign and gets a trailing "-": −12.3 gives "12.3-".
            return Math.Abs(res).ToString() + "-";
        }
        #endregion

        #region button click event

        private void btn_next1_Click(object sender, RoutedEventArgs e)
        {
            Win app = ((Win)Application.Current.MainWindow);
            string title1 = "حل جیره - انتخاب مواد اولیه خوراک";
            // The static Title is updated too, so tab_menu_SelectionChanged restores this step's
            // title when the tab is reselected.
            Title = title1;
            app.Title = title1;
            Step = SolveStep.step2;
            // win2 starts one width to the left and ends one width to the right, measured now so
            // the slide fits the current size. anim12's Completed handler then moves win2 into
            // column 2.
            anim12.To = new Thickness(0, 0, -(win1.ActualWidth), 0);
            anim12.From = new Thickness(-(win1.ActualWidth), 0, 0, 0);
            // win1 leaves on the two-second animRev while win2 runs its 500 ms slide.
            win1.BeginAnimation(MarginProperty, animRev);
            win2.BeginAnimation(MarginProperty, anim12);
            // Background priority lets the slide start before FeedDataGridLoad runs.
            Dispatcher.InvokeAsync(() =>
            {
                FeedDataGridLoad();
            }, DispatcherPriority.Background);
        }

        private void btn_next2_Click(object sender, RoutedEventArgs e)
        {
            Win app = ((Win)Application.Current.MainWindow);
            string title2 = "حل جیره";
            Title = title2;
            app.Title = title2;
            Step = SolveStep.step3;
            // Same pattern as btn_next1_Click for step 2 to 3, sized from win2's current width.
            anim23.To = new Thickness(0, 0, -(win2.ActualWidth), 0);
            anim23.From = new Thickness(-(win2.ActualWidth), 0, 0, 0);
            win2.BeginAnimation(MarginProperty, animRev);
            win3.BeginAnimation(MarginProperty, anim23);

        }

        /// <summary>
        /// وقتی که روی دکمه بازگشت صفحه حل جیره کلیک شد
        /// </summary>
        private void btn_prev1_Click(object sender, RoutedEventArgs e)
        {
            Win app = ((Win)Application.Current.MainWindow);
            string title = "حل جیره - انتخاب نیازهای غذایی";
            Title = title;
            app.Title = title;
            Step = SolveStep.step1;
            // Back from step 2 to step 1: win2 leaves on animRev, and win1 slides in on anim21,
            // sized from win2's width.
            anim21.To = new Thickness(0, 0, -(win2.ActualWidth), 0);
            anim21.From = new Thickness(-(win2.ActualWidth), 0, 0, 0);
            win2.BeginAnimation(MarginProperty, animRev);
            win1.BeginAnimation(MarginProperty, anim21);
        }

        /// <summary>
        /// نمایش اطلاعات بیشتر در مورد لیزین و آرژنین در نتیجه حل جیره
        /// </summary>
        private void lysinDetails(DataTable dtNeed)
        {
            // Needs both the name and satisfied columns; otherwise idealAminoAcidsSolutionResults
            // is left as it was.
            if (column_need_name.visible && column_need_satisfied.visible)
            {
                int index = -1;
                // Types 0 and 1 look for a lysine row by its total or SID name. Type 2 takes the
                // first row whose name contains " || ".
                switch (current_amino_acid_type)
                {
                    case 0:
                    case 1:
                        for (int i = 1; i < dtNeed.Rows.Count; i++)
                        {
                            if (dtNeed.Rows[i][column_need_name.index].Equals("ليزين %") || dtNeed.Rows[i][column_need_name.index].Equals("ليزين SID %"))
                            {
                                index = i;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int i = 1; i < dtNeed.Rows.Count; i++)
                        {
                            if (dtNeed.Rows[i][column_need_name.index].ToString().Contains(" || "))
                            {
                                index = i;
                                break;
                            }
                        }
                        break;
                }
                if (index != -1)
                {
                    idealAminoAcidsSolutionResults = new List<string>();
                    // Ratios need a positive lysine value. Zero or less leaves the new list empty.
                    if ((double)dtNeed.Rows[index][column_need_satisfied.index] > 0)
                    {
                        var denumerator = (double)dtNeed.Rows[index][column_need_satisfied.index];
                        // Entractions.QAcidsNames is a comma-separated list; names must match the
                        // need row names exactly to get a ratio.
                        List<string> qacids = Entractions.QAcidsNames.Split(',').ToList();
                        // Entry i belongs to row i, as the results window reads it, so label row 0
                        // gets an empty entry.
                        idealAminoAcidsSolutionResults.Add(string.Empty);
                        for (int i = 1; i < dtNeed.Rows.Count; i++)
                        {
                            string qacidName = dtNeed.Rows[i][column_need_name.index].ToString();
                            // Other amino acids named in QAcidsNames get their satisfied value
                            // divided by lysine's: 0.6 against a lysine value of 1.2 gives "0.5".
                            // Lysine itself and every other row get an empty string, so indexes
                            // stay aligned with rows.
                            if ((index != i) && (qacids.Contains(qacidName)))
                            {
                                idealAminoAcidsSolutionResults.Add(
                                ((double)dtNeed.Rows[i][column_need_satisfied.index] / denumerator).ToString()
                                );
                            }
                            else
                            {
                                idealAminoAcidsSolutionResults.Add(string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A page that shows solution providation statuse and solution results
        /// نمایش صفحه نتایج حل جیره
        /// </summary>
        private void showSolutionResult(DataTable dtNeed,
            DataTable dtNutrition,
            string details,
            string dilution_Perc,
            string dilution_DeviationPerc,
            string deviationPerc,
            string solveTime,
            int precision)
        {
            // The technique label is rg_tech's and rg_AminoAcid's selected content joined by a
            // space.
            Window solutionResultWindow = new Window
            {
                Title = "نتایج حل جیره",
                Content = new SolutionResults(dtNeed, dtNutrition, idealAminoAcidsSolutionResults, details, dilution_Perc, dilution_DeviationPerc, deviationPerc, rg_tech.SelectedContent + " " + this.rg_AminoAcid.SelectedContent, dcad, solveTime, lbl_sooye.Text, goal, precision),
                Width = 1920,
                Height = 1029,
                MaxWidth = 1920,
                WindowState = System.Windows.WindowState.Maximized,
                MaxHeight = 1029,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.CanResize,
                FlowDirection = System.Windows.FlowDirection.RightToLeft,
                FontFamily = App.MainFont
            };
            // ShowDialog blocks until the results window is closed.
            solutionResultWindow.ShowDialog();
        }

        /// <summary>
        /// نمایش پیام خطای حل کننده
        /// </summary>
        private void solverStatusErrorDialog(Constants.SolverModelStatus status)
        {
            // Statuses without a case show no message.
            switch (status)
            {
                case Constants.SolverModelStatus.MinGreaterThanMax:
                    new DialogBox(DialogBoxMode.OK, this.btn_Solve, new System.Windows.Point(-120, 0)).ShowDialogBox("مقدار کمینه از مقدار بیشینه بیشتر است.");
                    break;
                case Constants.SolverModelStatus.NegativeLimit:
                    new DialogBox(DialogBoxMode.OK, this.btn_Solve, new System.Windows.Point(-120, 0)).ShowDialogBox("در حدود وارد شده، مقدار منفی وجود دارد.");
                    break;
                case Constants.SolverModelStatus.NecessaryColumnIsNotExist:
                    new DialogBox(DialogBoxMode.OK, this.btn_Solve, new System.Windows.Point(-120, 0)).ShowDialogBox("داده های الزامی حل جیره وجود ندارد.");
                    break;
            }
        }

        private void btnSolveClick(object sender, RoutedEventArgs e)
        {
			// Both tables come from embedded bytes through Constants.Deserial, not from the grids.
			DataTable dtNeed = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 83, 77, 107, 19, 81, 20, 77, 104, 165, 58, 70, 9, 105, 22, 146, 134, 242, 6, 20, 242, 40, 13, 157, 73, 105, 18, 161, 78, 252, 128, 234, 82, 221, 230, 7, 184, 212, 173, 59, 37, 31, 67, 8, 116, 171, 46, 21, 242, 181, 232, 56, 166, 139, 226, 162, 139, 138, 27, 113, 225, 174, 239, 77, 86, 93, 8, 90, 17, 84, 84, 92, 122, 238, 155, 121, 142, 105, 161, 15, 2, 119, 102, 206, 185, 247, 156, 243, 110, 206, 206, 27, 203, 178, 49, 233, 138, 177, 24, 49, 217, 148, 174, 232, 11, 15, 133, 120, 45, 94, 78, 186, 76, 182, 240, 169, 47, 94, 209, 163, 232, 79, 186, 147, 110, 58, 153, 157, 55, 140, 96, 40, 155, 147, 174, 108, 201, 182, 122, 78, 137, 1, 112, 219, 255, 189, 89, 210, 76, 217, 38, 30, 139, 27, 48, 49, 18, 253, 144, 205, 196, 182, 240, 64, 56, 3, 66, 78, 19, 216, 49, 6, 190, 47, 24, 201, 171, 153, 228, 181, 92, 242, 186, 153, 80, 231, 74, 141, 135, 197, 197, 90, 126, 193, 216, 64, 199, 150, 240, 131, 39, 36, 249, 49, 186, 12, 100, 131, 76, 140, 84, 233, 134, 6, 101, 147, 137, 29, 0, 219, 194, 7, 172, 16, 12, 33, 161, 33, 93, 22, 12, 241, 178, 65, 47, 121, 102, 214, 174, 218, 43, 225, 136, 15, 189, 104, 4, 10, 140, 200, 203, 93, 225, 35, 158, 145, 232, 133, 210, 183, 200, 5, 200, 152, 116, 41, 115, 202, 94, 41, 174, 90, 38, 175, 111, 238, 253, 186, 183, 90, 227, 186, 0, 49, 141, 33, 29, 228, 208, 1, 233, 238, 173, 27, 0, 39, 173, 200, 196, 55, 135, 235, 2, 192, 44, 9, 6, 204, 69, 136, 49, 120, 118, 165, 88, 177, 205, 131, 135, 217, 173, 141, 131, 67, 135, 175, 27, 251, 47, 238, 175, 31, 18, 62, 3, 75, 29, 186, 183, 35, 232, 146, 137, 217, 133, 250, 38, 208, 186, 0, 250, 28, 196, 46, 49, 49, 142, 128, 51, 86, 209, 50, 159, 61, 165, 243, 221, 225, 186, 32, 21, 112, 232, 139, 30, 169, 80, 62, 255, 245, 93, 43, 155, 15, 212, 244, 143, 14, 215, 133, 82, 241, 156, 130, 159, 214, 140, 230, 149, 200, 227, 79, 135, 135, 226, 127, 16, 250, 2, 66, 163, 48, 92, 74, 158, 244, 31, 153, 112, 103, 103, 177, 249, 229, 246, 167, 169, 9, 233, 227, 88, 139, 194, 14, 177, 127, 180, 203, 223, 33, 214, 165, 203, 156, 238, 91, 174, 198, 249, 221, 84, 213, 231, 80, 11, 156, 2, 185, 139, 4, 93, 249, 136, 86, 40, 230, 216, 209, 101, 22, 222, 107, 253, 239, 136, 83, 195, 66, 141, 177, 76, 30, 11, 176, 111, 98, 192, 172, 202, 101, 155, 21, 24, 237, 66, 224, 137, 62, 91, 99, 203, 140, 214, 13, 121, 192, 35, 237, 74, 48, 100, 154, 196, 41, 120, 187, 88, 53, 85, 231, 250, 92, 141, 151, 212, 153, 163, 61, 73, 209, 42, 17, 14, 23, 117, 82, 224, 6, 174, 220, 139, 81, 86, 217, 124, 67, 246, 247, 222, 58, 92, 23, 64, 157, 39, 91, 225, 92, 133, 156, 193, 98, 228, 18, 17, 244, 171, 190, 113, 149, 195, 105, 53, 216, 7, 40, 145, 35, 231, 118, 236, 92, 23, 64, 45, 34, 161, 49, 126, 126, 252, 7, 19, 30, 109, 31, 98, 24, 135, 82, 74, 101, 19, 57, 33, 172, 125, 135, 235, 34, 159, 250, 11, 249, 98, 164, 242, 98, 4, 0, 0 });

			DataTable dtNutrition = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 82, 63, 104, 19, 97, 20, 55, 148, 22, 114, 13, 82, 73, 181, 144, 6, 250, 17, 43, 228, 3, 45, 215, 98, 113, 80, 184, 107, 27, 164, 67, 196, 65, 69, 157, 252, 179, 20, 4, 65, 39, 215, 164, 205, 93, 78, 136, 224, 106, 65, 112, 209, 244, 142, 96, 188, 94, 28, 116, 112, 210, 65, 112, 168, 117, 240, 125, 185, 69, 59, 150, 14, 10, 210, 118, 168, 224, 239, 221, 37, 38, 46, 222, 112, 199, 125, 239, 247, 231, 125, 239, 247, 134, 211, 218, 9, 101, 83, 93, 89, 66, 89, 202, 161, 58, 53, 5, 254, 28, 85, 9, 107, 170, 42, 232, 37, 206, 124, 170, 183, 221, 145, 196, 104, 90, 59, 170, 150, 113, 108, 145, 39, 242, 228, 1, 100, 1, 106, 203, 145, 36, 74, 90, 219, 85, 22, 138, 182, 170, 70, 208, 20, 173, 133, 53, 106, 245, 157, 20, 168, 9, 169, 215, 145, 1, 5, 224, 151, 217, 13, 38, 255, 55, 22, 76, 19, 212, 128, 154, 15, 165, 228, 232, 184, 150, 152, 59, 114, 40, 122, 38, 205, 76, 98, 33, 151, 40, 200, 248, 247, 180, 153, 29, 215, 134, 232, 21, 136, 94, 140, 88, 221, 48, 101, 114, 44, 181, 115, 112, 178, 200, 181, 227, 104, 210, 166, 6, 124, 42, 236, 17, 40, 7, 170, 117, 17, 182, 194, 64, 116, 187, 139, 137, 206, 23, 83, 94, 46, 136, 91, 103, 174, 205, 51, 49, 13, 111, 135, 222, 42, 91, 180, 155, 76, 81, 213, 176, 22, 3, 195, 109, 83, 14, 236, 206, 151, 207, 151, 146, 12, 204, 18, 234, 91, 37, 134, 84, 196, 41, 193, 179, 194, 125, 28, 101, 243, 32, 98, 70, 241, 183, 41, 63, 101, 175, 92, 189, 190, 180, 101, 128, 113, 172, 11, 197, 197, 105, 157, 97, 66, 44, 46, 20, 99, 236, 157, 125, 83, 126, 189, 231, 221, 111, 120, 207, 141, 168, 13, 198, 146, 135, 78, 95, 252, 35, 90, 154, 222, 51, 229, 141, 95, 119, 83, 207, 46, 62, 54, 250, 218, 192, 125, 43, 20, 112, 102, 2, 227, 14, 162, 145, 247, 141, 102, 103, 226, 243, 240, 210, 244, 30, 51, 198, 218, 46, 84, 215, 120, 23, 16, 111, 143, 215, 153, 244, 67, 83, 46, 126, 216, 126, 100, 93, 250, 206, 96, 157, 195, 141, 228, 251, 56, 200, 180, 25, 57, 229, 169, 129, 97, 181, 4, 167, 79, 62, 247, 40, 123, 150, 251, 79, 39, 206, 173, 236, 190, 103, 149, 33, 172, 134, 213, 118, 123, 14, 103, 253, 7, 27, 249, 193, 77, 174, 29, 86, 239, 200, 231, 180, 32, 142, 29, 233, 96, 126, 24, 153, 1, 125, 106, 38, 199, 47, 185, 250, 132, 159, 143, 140, 214, 84, 25, 86, 30, 218, 88, 239, 196, 151, 158, 203, 12, 234, 83, 186, 62, 147, 139, 63, 242, 192, 253, 185, 121, 225, 246, 77, 70, 79, 70, 177, 123, 188, 244, 209, 184, 149, 243, 119, 5, 145, 215, 27, 188, 237, 110, 186, 232, 152, 29, 103, 217, 113, 182, 179, 101, 223, 140, 108, 234, 15, 82, 67, 150, 183, 55, 3, 0, 0 });

			// Copies keep the unrounded values. dcad, the lysine ratios and the result window use
			// these copies, while the grids get the rounded originals.
			var initialNeed = dtNeed.Copy();
			var initialNutrition = dtNutrition.Copy();

			// goal is set to the same figure that the result message below shows.
			goal = "19790.629";

			// Rounds nutrition percentages to 3 places and satisfied needs to the widest precision
			// the user entered.
			this.TablesWithUserPrecision(dtNeed, dtNutrition);

			// Rebinding arranges the columns, sets the widths and hides row 0 of the rounded
			// tables.
			LoadNewDataTable_dg_need(dtNeed);
			LoadNewDataTable_dg_nutrition(dtNutrition);

			// dcad must be computed before showSolutionResult, which passes it to SolutionResults.
			this.dcabCalculation(initialNeed);
			this.lysinDetails(initialNeed);

			// The "-1" values and "00:00" are passed to SolutionResults for dilution, deviation
			// and solve time. Precision 3 is the same number of places TablesWithUserPrecision
			// uses for percentages.
			showSolutionResult(initialNeed, initialNutrition, "جیره با قیمت تمام شده هر کیلو 19790.629 تومان  حل شد!", "-1", "-1", "-1", "00:00", 3);
		}

		private void dcabCalculation(DataTable dtNeed)
        {
            if (column_need_name.visible
                && column_need_satisfied.visible)
            {
                double na = 0, cl = 0, k = 0;
                // Scans from row 1. An element that is missing stays 0, and a repeated name keeps
                // the last value found.
                for (int i = 1; i < dtNeed.Rows.Count; i++)
                {
                    if (dtNeed.Rows[i][column_need_name.index].ToString().Equals("سدیم %"))
                    {
                        na = (double)dtNeed.Rows[i][column_need_satisfied.index];
                    }
                    else if (dtNeed.Rows[i][column_need_name.index].ToString().Equals("پتاسیم %"))
                    {
                        k = (double)dtNeed.Rows[i][column_need_satisfied.index];
                    }
                    else if (dtNeed.Rows[i][column_need_name.index].ToString().Equals("کلر %"))
                    {
                        cl = (double)dtNeed.Rows[i][column_need_satisfied.index];
                    }
                }
                // Stores the text from calcDcad in the dcad field that goes to SolutionResults.
                dcad = this.calcDcad(na, cl, k);
            }
        }

        /// <summary>
        /// حل جیره با دقت کاربر
        /// </summary>
        private void TablesWithUserPrecision(DataTable dtNeed, DataTable dtNutrition)
        {
            if (column_nutrition_percentage.visible)
            {
                // Percentages are rounded to 3 places from row 1 on; DBNull cells are left alone.
                for (int i = 1; i < dtNutrition.Rows.Count; i++)
                {
                    if (dtNutrition.Rows[i][column_nutrition_percentage.index] != DBNull.Value)
                    {
                        dtNutrition.Rows[i][column_nutrition_percentage.index] =
                            Math.Round((double)dtNutrition.Rows[i][column_nutrition_percentage.index], 3);
                    }
                }
            }

            if (column_need_satisfied.visible)
            {
                // Need precision is the largest CountDecimalPlaces result over every min, max or
                // value cell. If that is 2, a satisfied value of 0.8467 becomes 0.85. With none
                // filled, it stays 0 and satisfied values round to whole numbers.
                int precision = 0;
                for (int i = 1; i < dtNeed.Rows.Count; i++)
                {
                    var row = dtNeed.Rows[i];
                    int p = 0;
                    if (column_need_min.visible)
                    {
                        string min = row[column_need_min.index].ToString();
                        if (!String.IsNullOrEmpty(min))
                        {
                            // double.Parse reads the text with the current culture.
                            p = Constants.CountDecimalPlaces(double.Parse(min));
                            if (p > precision)
                            {
                                precision = p;
                            }
                        }
                    }
                    if (column_need_max.visible)
                    {
                        string max = row[column_need_max.index].ToString();
                        if (!String.IsNullOrEmpty(max))
                        {
                            p = Constants.CountDecimalPlaces(double.Parse(max));
                            if (p > precision)
                            {
                                precision = p;
                            }
                        }

                    }
                    if (column_need_value.visible)
                    {
                        string value = row[column_need_value.index].ToString();
                        if (!String.IsNullOrEmpty(value))
                        {
                            p = Constants.CountDecimalPlaces(double.Parse(value));
                            if (p > precision)
                            {
                                precision = p;
                            }
                        }
                    }
                }

                // Rounding happens in a second loop, so every row uses the single precision found
                // over all rows.
                for (int i = 1; i < dtNeed.Rows.Count; i++)
                {
                    if (dtNeed.Rows[i][column_need_satisfied.index] != DBNull.Value)
                    {
                        dtNeed.Rows[i][column_need_satisfied.index] =
                            Math.Round((double)dtNeed.Rows[i][column_need_satisfied.index], precision);
                    }
                }
            }
        }

        /// <summary>
        /// در نظر گیری رقیق سازی
        /// </summary>
        private void CheckBox_Dilution(object sender, RoutedEventArgs e)
        {
            ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
            tsd.btn_Save.IsEnabled = false;
            thinGrid.IsEnabled = true;
            // Index 0 makes the percent box editable for Manual, and index 1 disables it for Auto.
            // Any other index keeps the current DilTec.
            switch (this.rg_dilution_tech.SelectedIndex)
            {
                case 0:
                    txt_DilutionPerc.textbox.IsEnabled = true;
                    DilTec = DilutionTechniques.Manual;
                    break;
                case 1:
                    UI.StylishIsEnabled(txt_DilutionPerc, false);
                    txt_DilutionPerc.textbox.IsEnabled = false;
                    DilTec = DilutionTechniques.Auto;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// زمانی که روش رقت در نظر گیری بکار گرفته نشده
        /// </summary>
        private void CheckBox_Dilution_Unchecked(object sender, RoutedEventArgs e)
        {
            ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
            tsd.btn_Save.IsEnabled = false;
            // Unticking returns to None and locks the dilution inputs.
            DilTec = DilutionTechniques.None;
            thinGrid.IsEnabled = false;
        }

        /// <summary>
        /// هنگامی که روش رقت تغییر کرد
        /// </summary>
        private void rg_dilution_tech_SelectionChanged(object sender, EventArgs e)
        {
            // Changes apply only while tabmenu index 6 is shown; otherwise DilTec keeps its value
            // until CheckBox_Dilution reads the selector.
            if (((Win)Application.Current.MainWindow).tabmenu.SelectedIndex == 6)
            {
                ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
                tsd.btn_Save.IsEnabled = false;
                switch (rg_dilution_tech.SelectedIndex)
                {
                    case 0:
                        UI.StylishIsEnabled(txt_DilutionPerc, true);
                        txt_DilutionPerc.textbox.IsEnabled = true;
                        DilTec = DilutionTechniques.Manual;
                        break;
                    // Every index other than 0 counts as Auto.
                    default:
                        UI.StylishIsEnabled(txt_DilutionPerc, false);
                        txt_DilutionPerc.textbox.IsEnabled = false;
                        DilTec = DilutionTechniques.Auto;
                        break;
                }
            }
        }

        /// <summary>
        /// رویداد کلیک روی دکمه نمایش قیمت حاشیه
        /// </summary>
        private void btn_shadow_price_Click(object sender, RoutedEventArgs e)
        {
            ShadowPrices sp = new ShadowPrices();
            // The window shows whatever shadow_models holds; btn_prev2_Click resets it to an empty
            // list.
            sp.SetData(this.shadow_models);

            Window sw = new Window
            {
                Title = "قیمت حاشیه\u200Cای",
                Content = sp,
                Width = 650,
                Height = 550,
                MaxWidth = 650,
                MaxHeight = 550,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize,
                FlowDirection = System.Windows.FlowDirection.RightToLeft,
                FontFamily = App.MainFont
            };
            // ShowDialog blocks until the fixed-size, non-resizable window is closed.
            sw.ShowDialog();
        }

        /// <summary>
        /// کاربر در هر زمان خواست عمل حل جیره را لغو کند
        /// </summary>
        private void btn_prev2_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the shadow models, hiding the errors and disabling save leave step 3 with
            // no leftover results before the slide back to step 2.
            this.shadow_models = new List<ShadowModel>();
            brdErrors.Visibility = System.Windows.Visibility.Hidden;
            ToolSaveDiet tsd = ((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content as ToolSaveDiet;
            tsd.btn_Save.IsEnabled = false;
            Win app = ((Win)Application.Current.MainWindow);

            string title = "حل جیره - انتخاب مواد اولیه خوراک";
            Title = title;
            app.Title = title;
            Step = SolveStep.step2;
            // win2 slides in on anim32, sized from win3's current width, while win3 leaves on
            // animRev.
            anim32.To = new Thickness(0, 0, -(win3.ActualWidth), 0);
            anim32.From = new Thickness(-(win3.ActualWidth), 0, 0, 0);
            win3.BeginAnimation(MarginProperty, animRev);
            win2.BeginAnimation(MarginProperty, anim32);

        }

        #endregion
    }
}
