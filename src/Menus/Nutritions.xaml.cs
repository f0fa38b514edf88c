/*
 * Sets up a feed screen with two data grids, a collapsible side column and a few links. The
 * constructor fills the selector controls, loads a one-row editable analysis table into dtg_edit
 * through loadNewAnalyses, and binds dtg_nutrition to a second table; both tables come from
 * embedded byte arrays passed to Domain.Constants.Deserial. Once dtg_edit builds its columns,
 * their text is rotated, their order reversed and the grid turned 180 degrees, so mouse-wheel
 * input is redirected to horizontal scrolling. The side column is animated by one shared
 * GridLengthAnimation whose Completed handler advances the GridState machine that the toggle
 * button reads.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Diagnostics;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Interaction logic for Nutritions.xaml
    /// </summary>
    public partial class Nutritions : UserControl
    {
        /// <summary>
        /// Panel states: Inside and Outside are at rest, while Opening and Closing last only while
        /// an animation runs, and the toggle button ignores clicks in those two states.
        /// </summary>
        enum States { Outside, Inside, Closing, Opening };
        /// <summary>
        /// Starts as Inside, which matches the 5-pixel collapsed width that the first opening
        /// animation starts from.
        /// </summary>
        States GridState = States.Inside;
        bool once = true;
        /// <summary>
        /// One animation instance is reused in both directions: the click handler rewrites From and
        /// To before each start. 5,000,000 ticks of 100 ns each is 0.5 seconds, and a
        /// DecelerationRatio of 1 makes the whole run slow down toward its end.
        /// </summary>
        Controls.GridLengthAnimation Anim = new Controls.GridLengthAnimation()
        {
            Duration = new TimeSpan(5000000),
            DecelerationRatio = 1,
        };
        /// <summary>
        /// Order matters here: InitializeComponent must run before any named control is touched,
        /// and Completed is subscribed only once, because the same Anim object serves every later
        /// toggle.
        /// </summary>
        public Nutritions()
        {
            InitializeComponent();

            // A single reference entry with Id 0 is added and selected, so the reference selector
            // never starts empty.
            rg_NutritionRef.Add(new Controls.DM_Popup() { Header = "خوراک های پرکاربرد", Id = 0 });
            rg_NutritionRef.SelectedIndex = 0;
            // Two search modes are offered, and the first one is pre-checked, so a search mode is
            // selected from the start.
            rg_searchType.SetItems(new Controls.DM_Popup[]{
                new Controls.DM_Popup() { Header = "نام", IsChecked = true },
                new Controls.DM_Popup() { Header = "توضیحات" },
            });
            loadNewAnalyses();
            // The table rebuilt from the embedded bytes is exposed through its DefaultView;
            // dtg_nutrition_AutoGeneratingColumn then collapses every column except the one whose
            // header holds the fixed name phrase.
            dtg_nutrition.ItemsSource = Domain.Constants.
                Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 125, 146, 77, 107, 19, 81, 20, 134, 163, 22, 137, 81, 202, 133, 136, 133, 219, 112, 185, 114, 84, 84, 80, 234, 238, 238, 84, 220, 184, 232, 159, 16, 68, 168, 160, 191, 161, 145, 100, 50, 66, 126, 129, 43, 191, 154, 201, 220, 38, 153, 78, 146, 10, 186, 112, 211, 239, 239, 20, 55, 231, 102, 118, 46, 93, 185, 211, 141, 224, 57, 51, 169, 141, 96, 157, 197, 48, 119, 230, 125, 206, 251, 206, 57, 231, 124, 177, 112, 122, 238, 177, 152, 184, 88, 44, 76, 60, 123, 52, 247, 60, 125, 186, 234, 60, 12, 92, 85, 187, 170, 243, 49, 192, 72, 211, 201, 119, 149, 164, 238, 106, 26, 59, 244, 46, 198, 96, 24, 138, 83, 36, 205, 187, 23, 244, 186, 138, 86, 156, 163, 211, 36, 90, 250, 250, 33, 169, 99, 155, 56, 155, 42, 166, 8, 246, 232, 76, 140, 43, 83, 73, 252, 72, 159, 3, 140, 83, 167, 51, 79, 82, 243, 233, 252, 10, 136, 21, 144, 103, 113, 137, 116, 246, 114, 142, 175, 87, 131, 123, 55, 115, 51, 175, 149, 89, 80, 165, 233, 252, 42, 136, 85, 144, 48, 12, 169, 88, 139, 74, 85, 56, 75, 207, 249, 92, 76, 39, 253, 100, 89, 99, 68, 236, 50, 70, 25, 237, 127, 97, 250, 141, 50, 13, 166, 215, 64, 172, 129, 44, 98, 76, 241, 62, 57, 79, 15, 35, 230, 92, 45, 169, 103, 234, 228, 27, 171, 223, 42, 19, 176, 122, 29, 196, 58, 200, 18, 146, 232, 235, 60, 235, 42, 250, 22, 39, 183, 244, 171, 190, 243, 232, 238, 101, 216, 236, 47, 198, 222, 41, 211, 100, 108, 3, 196, 6, 200, 75, 71, 122, 234, 23, 118, 89, 171, 245, 195, 7, 179, 25, 240, 244, 39, 3, 239, 149, 9, 25, 216, 4, 177, 201, 169, 24, 64, 75, 233, 27, 127, 149, 159, 191, 243, 131, 213, 11, 202, 88, 86, 111, 129, 216, 58, 78, 69, 141, 168, 96, 143, 123, 175, 93, 153, 26, 81, 230, 134, 143, 55, 174, 161, 204, 34, 99, 219, 32, 182, 65, 78, 13, 67, 170, 223, 228, 193, 162, 213, 199, 112, 70, 228, 94, 50, 17, 40, 211, 98, 98, 7, 196, 14, 200, 25, 108, 142, 140, 198, 64, 236, 177, 61, 121, 94, 199, 22, 181, 178, 175, 177, 79, 127, 25, 115, 228, 27, 227, 230, 77, 101, 218, 92, 106, 23, 196, 46, 141, 213, 121, 174, 58, 12, 199, 189, 66, 101, 58, 44, 216, 3, 177, 7, 114, 210, 125, 198, 152, 71, 75, 54, 145, 171, 141, 132, 223, 239, 146, 208, 42, 19, 177, 112, 31, 196, 62, 200, 130, 43, 147, 159, 165, 44, 221, 209, 152, 139, 247, 73, 180, 168, 204, 18, 139, 14, 64, 28, 128, 188, 146, 110, 133, 229, 21, 78, 219, 239, 252, 63, 155, 204, 235, 71, 119, 239, 104, 238, 89, 218, 150, 50, 49, 227, 3, 16, 3, 144, 215, 78, 220, 177, 254, 237, 19, 214, 172, 173, 76, 151, 11, 28, 130, 56, 252, 223, 146, 246, 254, 73, 119, 148, 233, 169, 210, 133, 223, 236, 154, 96, 168, 139, 3, 0, 0 }).
                DefaultView;
            Anim.Completed += Anim_Completed;
        }
        /// <summary>
        /// Settles the state once an animation ends: Closing becomes Inside, and any other state
        /// (in practice Opening) becomes Outside. The once flag is cleared on the first completion.
        /// </summary>
        private async void Anim_Completed(object sender, EventArgs e)
        {
            if (GridState == States.Closing)
                GridState = States.Inside;
            else
                GridState = States.Outside;

            if (once)
            {
                once = false;
            }
        }
        /// <summary>
        /// Runs after dtg_edit generates its columns. It expects the ScrollViewer, its
        /// PART_VerticalScrollBar and a root Border to exist in the grid's template, and it expects
        /// at least three columns, because the indexes Count - 3, Count - 2 and Count - 1 are used
        /// below.
        /// </summary>
        private void dtg_edit_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // One transform group, a 90-degree turn, is shared by every cell style and every
            // editing style, so cell text is drawn turned on its side.
            TransformGroup textTransform = new TransformGroup();
            textTransform.Children.Add(new RotateTransform(90));

            foreach (DataGridColumn dataGridColumn in dtg_edit.Columns)
            {
                if (dataGridColumn is DataGridTextColumn)
                {
                    var col = (dataGridColumn as DataGridTextColumn);
                    // The new style takes the target type and the base style of the column's
                    // current style, then adds a margin, the rotation and centering; the same
                    // steps repeat for the editing style so text does not jump when a cell enters
                    // edit mode.
                    Style style = new Style(col.ElementStyle.TargetType, col.ElementStyle.BasedOn);
                    style.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    style.Setters.Add(new Setter(LayoutTransformProperty, textTransform));
                    style.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));

                    Style estyle = new Style(col.EditingElementStyle.TargetType, col.EditingElementStyle.BasedOn);
                    estyle.Setters.Add(new Setter(MarginProperty, new Thickness(0, 2, 0, 2)));
                    estyle.Setters.Add(new Setter(LayoutTransformProperty, textTransform));
                    estyle.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    col.ElementStyle = style;
                    col.EditingElementStyle = estyle;
                }
            }
            // The columns are copied to a list before Clear, because changing the Columns
            // collection while enumerating it would throw. Re-adding the reversed list turns A B C
            // into C B A, and the 180-degree turn applied further down shows them as A B C again
            // when read left to right.
            List<DataGridColumn> dataGridColumns = new List<DataGridColumn>();
            foreach (DataGridColumn dataGridColumn in dtg_edit.Columns)
                dataGridColumns.Add(dataGridColumn);

            dtg_edit.Columns.Clear();
            dataGridColumns.Reverse();
            foreach (DataGridColumn dataGridColumn in dataGridColumns)
                dtg_edit.Columns.Add(dataGridColumn);

            #region dtg_edit scrollbar
            ScrollViewer dataGridScrollViewer = Controls.UI.GetVisualChild<ScrollViewer>(dtg_edit);
            // The template is applied first, so that FindName can resolve the named scrollbar
            // part; without it the lookup can come back empty and the Parent access below fails.
            dataGridScrollViewer.ApplyTemplate();
            var scroll = dataGridScrollViewer.Template.
                FindName("PART_VerticalScrollBar", dataGridScrollViewer) as System.Windows.Controls.Primitives.ScrollBar;
            var ScrollBarGrid = scroll.Parent as Grid;
            foreach (UIElement fe in ScrollBarGrid.Children)
            {
                // Any element sitting at column 0, row 1 of the scrollbar's grid is moved to
                // column 1, which frees column 0 for the vertical scrollbar.
                if (Grid.GetColumn(fe) == 0 && Grid.GetRow(fe) == 1)
                {
                    Grid.SetColumn(fe, 1);
                    Grid.SetColumnSpan(fe, 1);
                }
            }

            Grid.SetColumn(scroll, 0);
            Grid.SetRow(scroll, 1);
            // The grid's first visual child is assumed to be a Border. Turning it 180 degrees
            // about its center flips the layout in both directions, so the scrollbar now in column
            // 0 appears on the far side.
            var gridBorder = (Border)VisualTreeHelper.GetChild(dtg_edit, 0);
            gridBorder.RenderTransformOrigin = new Point(.5, .5);
            gridBorder.RenderTransform = new RotateTransform(180);
            #endregion
            dataGridScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            dataGridScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Wheel input is caught in the preview phase and turned into horizontal scrolling (see
            // DataGridMouseWheelHorizontal).
            dtg_edit.AddHandler(DataGrid.PreviewMouseWheelEvent, new RoutedEventHandler(DataGridMouseWheelHorizontal));
            // After the reversal, the third-from-last column is the table's column 2, which
            // becomes read-only. Columns 0 and 1 end up last and are hidden below, and
            // loadNewAnalyses skips all three when zeroing values.
            dtg_edit.Columns[dtg_edit.Columns.Count - 3].IsReadOnly = true;

            #region acor purple
            // The view starts at the right end of the reversed column order, which the 180-degree
            // turn presents as the start of the data.
            dataGridScrollViewer.ScrollToRightEnd();

            dtg_edit.Columns[dtg_edit.Columns.Count - 1].Visibility = Visibility.Hidden;
            dtg_edit.Columns[dtg_edit.Columns.Count - 2].Visibility = Visibility.Hidden;
            #endregion
        }
        /// <summary>
        /// Converts each wheel notch into a horizontal offset change. For example, an offset of 300
        /// with a Delta of -120 becomes 180. Marking the event handled stops the default vertical
        /// scroll. The cast assumes the event is a mouse-wheel event, as registered in
        /// dtg_edit_AutoGeneratedColumns.
        /// </summary>
        private void DataGridMouseWheelHorizontal(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs eargs = (MouseWheelEventArgs)e;
            double scrollAmount = eargs.Delta;
            ScrollViewer dataGridScrollViewer = Controls.UI.GetVisualChild<ScrollViewer>(dtg_edit);
            double toValue = dataGridScrollViewer.HorizontalOffset;
            dataGridScrollViewer.ScrollToHorizontalOffset(toValue + scrollAmount);
            e.Handled = true;
        }
        /// <summary>
        /// Binds dtg_edit to a freshly deserialized table and resets the first row's analysis
        /// values; it expects that table to have at least one row.
        /// </summary>
        public void loadNewAnalyses()
        {
            dtg_edit.ItemsSource = Domain.Constants.
                Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 141, 87, 77, 108, 27, 69, 20, 110, 77, 82, 210, 52, 4, 55, 13, 63, 34, 13, 221, 168, 66, 178, 21, 165, 141, 237, 16, 82, 104, 180, 9, 73, 147, 70, 252, 8, 132, 56, 32, 69, 72, 61, 133, 170, 74, 69, 142, 112, 194, 33, 177, 221, 200, 82, 149, 27, 230, 230, 32, 197, 181, 5, 53, 27, 7, 9, 115, 176, 228, 86, 28, 130, 56, 144, 83, 103, 236, 147, 15, 28, 220, 19, 70, 2, 41, 55, 222, 155, 221, 121, 59, 235, 29, 135, 88, 74, 244, 237, 155, 121, 223, 188, 247, 230, 155, 55, 187, 231, 46, 244, 6, 150, 230, 131, 93, 131, 23, 122, 187, 86, 111, 221, 190, 43, 208, 21, 190, 81, 79, 179, 18, 43, 24, 124, 147, 167, 88, 142, 21, 1, 176, 95, 216, 143, 245, 180, 193, 19, 48, 148, 99, 123, 6, 62, 179, 92, 61, 93, 79, 7, 79, 131, 207, 91, 44, 199, 19, 204, 170, 125, 131, 115, 214, 97, 198, 3, 190, 129, 94, 5, 1, 83, 54, 35, 223, 52, 66, 181, 124, 61, 205, 55, 120, 170, 150, 7, 143, 13, 102, 213, 211, 225, 224, 89, 32, 88, 60, 33, 1, 251, 25, 38, 38, 209, 207, 229, 50, 218, 201, 46, 242, 10, 179, 32, 244, 2, 219, 133, 25, 9, 131, 61, 132, 241, 77, 152, 6, 156, 175, 137, 25, 125, 224, 183, 197, 246, 248, 22, 140, 218, 150, 32, 46, 6, 207, 41, 158, 80, 172, 253, 176, 232, 22, 214, 66, 177, 157, 5, 170, 81, 131, 149, 164, 35, 44, 99, 177, 93, 116, 20, 139, 73, 199, 29, 204, 198, 67, 54, 8, 81, 224, 162, 41, 12, 26, 137, 105, 164, 79, 99, 73, 97, 78, 138, 101, 128, 39, 101, 40, 172, 232, 97, 133, 245, 225, 185, 2, 35, 41, 30, 199, 58, 202, 200, 106, 69, 168, 10, 174, 169, 50, 247, 2, 135, 165, 166, 83, 43, 170, 233, 188, 196, 227, 34, 232, 13, 131, 237, 8, 111, 53, 131, 160, 88, 29, 75, 187, 231, 41, 72, 28, 25, 10, 110, 234, 182, 163, 82, 142, 97, 216, 198, 18, 108, 97, 17, 88, 33, 154, 10, 60, 90, 240, 87, 168, 167, 107, 121, 202, 67, 25, 65, 29, 144, 243, 16, 57, 99, 66, 98, 95, 97, 59, 21, 215, 75, 60, 137, 195, 24, 24, 72, 161, 132, 18, 18, 2, 64, 213, 184, 59, 162, 177, 13, 251, 29, 81, 104, 123, 202, 148, 1, 239, 154, 106, 41, 32, 44, 216, 118, 148, 157, 162, 34, 87, 87, 31, 45, 205, 203, 212, 218, 180, 229, 142, 12, 120, 244, 229, 218, 159, 147, 26, 83, 72, 218, 116, 166, 146, 168, 90, 115, 237, 47, 107, 244, 230, 142, 6, 59, 88, 93, 221, 185, 214, 23, 125, 218, 83, 87, 241, 235, 79, 137, 186, 77, 131, 238, 72, 63, 233, 80, 73, 91, 106, 209, 53, 13, 233, 245, 232, 169, 139, 71, 147, 106, 17, 29, 93, 122, 74, 165, 104, 211, 181, 143, 28, 167, 79, 53, 87, 191, 70, 221, 209, 75, 157, 117, 234, 78, 186, 124, 188, 86, 149, 80, 59, 216, 71, 142, 211, 172, 178, 101, 62, 221, 122, 165, 164, 106, 215, 29, 57, 95, 131, 38, 12, 13, 119, 75, 246, 76, 217, 73, 160, 117, 226, 254, 219, 17, 145, 172, 227, 80, 141, 184, 19, 99, 69, 100, 238, 208, 184, 149, 16, 124, 142, 121, 12, 206, 193, 247, 226, 82, 41, 27, 237, 51, 160, 169, 195, 117, 98, 204, 77, 142, 206, 77, 141, 206, 69, 198, 29, 151, 43, 237, 243, 34, 209, 55, 199, 141, 144, 33, 114, 179, 68, 109, 105, 70, 216, 241, 153, 240, 249, 76, 216, 62, 80, 7, 244, 193, 68, 78, 234, 57, 105, 123, 86, 196, 161, 64, 255, 19, 123, 78, 9, 79, 52, 227, 61, 132, 146, 209, 123, 46, 104, 214, 140, 24, 33, 172, 126, 173, 200, 114, 198, 27, 198, 152, 103, 125, 44, 55, 222, 107, 58, 174, 105, 77, 20, 42, 215, 53, 224, 130, 7, 13, 67, 231, 68, 162, 227, 118, 34, 59, 226, 68, 236, 227, 144, 126, 241, 41, 141, 103, 68, 148, 0, 231, 139, 243, 153, 128, 255, 29, 66, 247, 109, 116, 212, 222, 104, 16, 99, 18, 143, 171, 206, 231, 186, 198, 199, 159, 174, 232, 13, 37, 61, 131, 79, 134, 152, 34, 123, 0, 255, 203, 198, 245, 72, 212, 153, 117, 83, 83, 214, 152, 178, 206, 36, 172, 131, 0, 228, 157, 51, 236, 3, 43, 154, 174, 55, 108, 185, 230, 188, 166, 78, 19, 109, 108, 106, 181, 237, 142, 175, 139, 254, 255, 226, 138, 9, 38, 8, 36, 126, 146, 184, 102, 52, 108, 81, 177, 127, 74, 96, 46, 75, 219, 70, 74, 150, 69, 13, 203, 68, 123, 76, 158, 67, 161, 201, 80, 146, 189, 167, 41, 213, 235, 62, 50, 41, 47, 48, 87, 224, 37, 178, 32, 46, 137, 20, 190, 155, 158, 136, 50, 234, 167, 44, 98, 111, 69, 213, 120, 41, 59, 164, 172, 163, 156, 236, 68, 137, 81, 38, 193, 188, 119, 44, 165, 255, 20, 138, 22, 134, 213, 135, 190, 158, 16, 161, 89, 90, 207, 203, 16, 110, 9, 20, 92, 160, 125, 155, 52, 80, 208, 244, 24, 83, 123, 186, 241, 238, 220, 216, 7, 31, 47, 204, 26, 119, 199, 98, 118, 231, 70, 13, 67, 176, 73, 188, 0, 246, 233, 13, 235, 60, 180, 249, 45, 160, 177, 188, 247, 66, 63, 44, 182, 111, 239, 38, 120, 216, 182, 30, 190, 14, 86, 121, 19, 244, 227, 124, 188, 167, 240, 238, 112, 108, 221, 239, 207, 47, 72, 56, 75, 176, 207, 190, 99, 64, 94, 146, 29, 223, 84, 139, 202, 51, 190, 193, 21, 236, 124, 201, 214, 35, 188, 36, 115, 175, 125, 35, 209, 243, 243, 244, 204, 191, 166, 107, 235, 85, 215, 40, 63, 52, 224, 58, 21, 1, 210, 91, 240, 0, 238, 149, 115, 245, 134, 86, 87, 174, 222, 89, 177, 191, 44, 206, 173, 222, 88, 91, 190, 179, 98, 204, 207, 205, 190, 45, 12, 47, 176, 50, 251, 73, 244, 152, 36, 110, 69, 65, 124, 153, 56, 47, 11, 118, 203, 51, 216, 15, 120, 233, 225, 7, 203, 59, 107, 87, 87, 63, 141, 133, 157, 34, 44, 220, 16, 19, 135, 122, 78, 189, 50, 140, 159, 90, 235, 252, 43, 136, 3, 168, 66, 162, 209, 131, 60, 106, 152, 125, 34, 60, 114, 202, 249, 133, 197, 255, 63, 118, 103, 34, 225, 229, 251, 143, 254, 249, 108, 98, 230, 154, 28, 154, 149, 96, 73, 130, 15, 37, 248, 68, 130, 91, 18, 220, 150, 96, 77, 130, 47, 36, 136, 159, 150, 232, 30, 161, 109, 66, 25, 66, 89, 66, 121, 66, 22, 161, 50, 161, 42, 161, 3, 66, 135, 132, 56, 161, 6, 161, 38, 161, 22, 161, 35, 66, 241, 0, 197, 231, 160, 191, 204, 237, 192, 116, 239, 147, 239, 62, 159, 126, 106, 102, 2, 80, 150, 208, 242, 253, 167, 102, 54, 240, 109, 6, 127, 45, 51, 31, 88, 19, 195, 127, 154, 86, 160, 241, 229, 224, 195, 197, 198, 223, 102, 153, 108, 85, 199, 227, 95, 243, 32, 112, 83, 12, 55, 205, 67, 90, 131, 59, 30, 191, 153, 13, 178, 53, 9, 181, 8, 29, 17, 138, 63, 67, 241, 17, 218, 38, 148, 33, 148, 37, 148, 39, 100, 17, 42, 19, 170, 18, 58, 32, 116, 72, 136, 19, 106, 16, 106, 18, 106, 17, 58, 34, 20, 239, 162, 248, 8, 109, 19, 202, 16, 202, 18, 202, 19, 178, 8, 149, 9, 85, 9, 29, 16, 58, 36, 196, 9, 53, 8, 53, 9, 181, 186, 98, 226, 247, 236, 204, 17, 217, 226, 221, 20, 31, 161, 109, 66, 25, 66, 89, 66, 121, 66, 22, 161, 50, 161, 42, 161, 3, 66, 135, 132, 56, 161, 6, 161, 102, 183, 212, 70, 171, 251, 49, 74, 227, 209, 175, 230, 81, 183, 173, 166, 166, 25, 63, 35, 142, 94, 232, 119, 243, 222, 25, 138, 143, 80, 230, 12, 136, 5, 20, 243, 196, 204, 146, 45, 79, 200, 34, 84, 38, 84, 37, 116, 177, 239, 63, 208, 52, 19, 36, 142, 17, 0, 0 }
                ).
                DefaultView;
            ((DataRowView)dtg_edit.Items[0]).BeginEdit();
            // Indexes 0 to 2 are left unchanged, and every later cell is set to 0. For a ten-value
            // row, indexes 3 through 9 are cleared. BeginEdit and EndEdit bracket the loop so the
            // changes are committed as one row edit.
            for (int i = 3; i < ((DataRowView)dtg_edit.Items[0]).Row.ItemArray.Length; i++)
            {
                ((DataRowView)dtg_edit.Items[0])[i] = 0;
            }
            ((DataRowView)dtg_edit.Items[0]).EndEdit();
        }

        /// <summary>
        /// Keeps the overlay the same size as the border. Setting MinColumnWidth to the full width
        /// makes each visible column, normally just the name column, at least as wide as the whole
        /// grid.
        /// </summary>
        private void Border_SizeChanged_nutrition(object sender, SizeChangedEventArgs e)
        {
            Res_opacity_dtg_nutrition.Width = ((Border)sender).ActualWidth;
            Res_opacity_dtg_nutrition.Height = ((Border)sender).ActualHeight;
            dtg_nutrition.MinColumnWidth = Res_opacity_dtg_nutrition.Width;
        }

        /// <summary>
        /// Toggles column 2 of cont between 5 and 253 pixels. From Inside it opens (5 to 253) and
        /// enters Opening; from Outside it closes (253 to 5) and enters Closing. Clicks made while
        /// either animation runs match neither branch, so they do nothing.
        /// </summary>
        private void btn_open_Copy_Click(object sender, RoutedEventArgs e)
        {
            if (GridState == States.Inside)
            {
                Anim.From = new GridLength(5, GridUnitType.Pixel);
                Anim.To = new GridLength(253, GridUnitType.Pixel);
                GridState = States.Opening;
                cont.ColumnDefinitions[2].BeginAnimation(ColumnDefinition.WidthProperty, Anim);
            }
            else if (GridState == States.Outside)
            {
                Anim.To = new GridLength(5, GridUnitType.Pixel);
                Anim.From = new GridLength(253, GridUnitType.Pixel);
                GridState = States.Closing;
                cont.ColumnDefinitions[2].BeginAnimation(ColumnDefinition.WidthProperty, Anim);
            }
        }

        /// <summary>
        /// Focuses the grid first if needed, so the selection below is applied with focus on
        /// dtg_nutrition.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!dtg_nutrition.IsFocused)  // Focus and select DataGridRow if needs to
            {
                dtg_nutrition.Focus();
            }
            // Walks two visual parents up from the clicked Border and then selects the first
            // DataGridRow found beneath that ancestor; this relies on the Border sitting at that
            // depth inside a row's visual tree.
            var row = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(sender as Border));
            Controls.UI.GetVisualChild<DataGridRow>(row as Visual).IsSelected = true;
        }

        /// <summary>
        /// Only columns whose header text contains the fixed name phrase stay visible, and every
        /// other generated column is collapsed. A column whose header is null would throw at
        /// ToString.
        /// </summary>
        private void dtg_nutrition_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (!e.Column.Header.ToString().Contains("نام مواد اولیه خوراک"))
                e.Column.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Passes the element's new IsEnabled value to Controls.UI.StylishIsEnabled, so the two
        /// branches differ only in the flag passed.
        /// </summary>
        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UIElement ui = (UIElement)sender;
            if (ui.IsEnabled)
            {
                Controls.UI.StylishIsEnabled(ui, true);
            }
            else
            {
                Controls.UI.StylishIsEnabled(ui, false);
            }
        }
        /// <summary>
        /// Enables or disables the search and edit inputs as one group. For the text fields, the
        /// inner textbox is toggled rather than its wrapper.
        /// </summary>
        private void setEnable(bool state)
        {
            rg_searchType.IsEnabled = state;
            btn_open_Copy.IsEnabled = state;
            btn_clear.IsEnabled = state;
            btn_edit.IsEnabled = state;
            btn_insert.IsEnabled = state;
            btn_calculateRawProtein.IsEnabled = state;
            txt_MatName.textbox.IsEnabled = state;
            txt_price.textbox.IsEnabled = state;
            txt_reference.textbox.IsEnabled = state;
            txt_search.textbox.IsEnabled = state;
            gtb_rawProtein.textbox.IsEnabled = state;
        }

        /// <summary>
        /// Hands a fixed web address to Process.Start, so the system's default handler opens the
        /// page.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.poultryfeed.example/" +
                "%D8%AF%D8%A7%D9%86%D9%84%D9%88%D8%AF-%D8%AA%D8%B1%DA%A9%DB%8C%D8%A8%D8%A7%D8%AA-%D8%B4%DB%8C%D9%85%DB%8C%D8%A7%DB%8C%DB%8C-%D9%85%D9%88%D8%A7%D8%AF-%D8%A7%D9%88%D9%84%DB%8C%D9%87-%D8%AE%D9%88%D8%B1%D8%A7%DA%A9-%D8%AF%D8%B1-%D8%B7%DB%8C%D9%88%D8%B1");
        }

        /// <summary>
        /// Opens a fixed feed-table website the same way.
        /// </summary>
        private void Hyperlink_Click2(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.feedtables.com/");
        }

        /// <summary>
        /// Opens a fixed feed-reference website the same way.
        /// </summary>
        private void Hyperlink_Click3(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.feedipedia.org/");
        }

        /// <summary>
        /// Keeps the Edit_opacity overlay the same size as the border around dtg_edit, matching how
        /// Border_SizeChanged_nutrition sizes the other overlay.
        /// </summary>
        private void Border_dtg_edit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Edit_opacity.Width = ((Border)sender).ActualWidth;
            Edit_opacity.Height = ((Border)sender).ActualHeight;
        }
    }
}
