/*
 * A WPF control that shows two tables from embedded byte arrays: one in lsv_res, and one in
 * dtg_edit, a sideways grid with a check box in the third row of each column. On Loaded, lsv_res
 * is filled first, then dtg_edit is re-bound, and then check boxes are placed into the grid's
 * cells. Whenever dtg_edit auto-generates its columns, they are restyled, put in reverse order and
 * rotated. The checkBoxes list is kept across reloads, so each column header keeps the same check
 * box. A finished cell edit passes its text to LastEdit.text, and each completed run of Anim moves
 * GridState between its states.
 */
#pragma warning disable CS1591
using PelriBex.Domain;
using PelriBex.Domain.Model;
using PelriBex.Presentation.Controls; 
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
namespace PelriBex.Presentation.Menus
{
    public partial class EconomicFeed : UserControl
    {
        #region private functions
        /// <summary>
        /// When true, check boxes made from then on are disabled. Boxes that already exist keep the
        /// enabled state they were created with.
        /// </summary>
        private bool checkBoxLocked { get; set; }
        /// <summary>
        /// Holds one check box per column, keyed by the header text stored in its Tag. Reusing an
        /// entry when cells are rebuilt keeps its checked state. Entries whose header no longer
        /// matches any column are dropped.
        /// </summary>
        private List<CheckBox> checkBoxes = new List<CheckBox>();
        enum States { Closing, Outside, Inside };
        /// <summary>
        /// Starts as Inside. Only Anim_Completed changes it.
        /// </summary>
        States GridState = States.Inside;
        /// <summary>
        /// Runs for 500 ms and slows down over its whole length, since DecelerationRatio is 1. Its
        /// Completed event drives GridState.
        /// </summary>
        GridLengthAnimation Anim = new GridLengthAnimation() { Duration = new TimeSpan(0, 0, 0, 0, 500), DecelerationRatio = 1 };
        public EconomicFeed()
        {
            InitializeComponent();
            // Widths are set on Loaded because ActualWidth has a useful value only after the grid
            // has been laid out.
            dtg_name.Loaded += SetMinWidths;
            Anim.Completed += Anim_Completed;
            rg_reference.Add(new DM_Popup() { Header = "خوراک های پرکاربرد", Id = 0 });
            // Index 0 selects the single entry added just above.
            rg_reference.SelectedIndex = 0;
        }
        /// <summary>
        /// Gives each dtg_name column a floor of half its first laid-out width, then lets all
        /// columns share the free space equally.
        /// </summary>
        public void SetMinWidths(Object source, EventArgs e)
        {
            foreach (DataGridColumn column in dtg_name.Columns)
            {
                // The chained assignment sets both MinWidth and Width to half the current width.
                // For example, a column laid out at 200 gets a minimum of 100. Width is replaced
                // by a star size on the next line, so only the minimum is kept.
                column.Width = column.MinWidth = column.ActualWidth / 2;
                // A 1* width makes every column take an equal share of the leftover space, but
                // never less than the minimum set above.
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }
        }
        /// <summary>
        /// Public, so each call replaces the grid's rows with a new view of the same embedded
        /// table.
        /// </summary>
        public void loadNewAnalyses()
        {
            // Clearing the source first makes the grid drop its current rows and columns before
            // the new view is attached. If the grid auto-generates columns, they are built afresh.
            dtg_edit.ItemsSource = null;
            // Constants.Deserial turns the fixed byte array into a table. Its DefaultView becomes
            // the source, so each row is a DataRowView, which Add_CheckBox relies on.
            dtg_edit.ItemsSource = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 237, 152, 77, 76, 91, 71, 16, 199, 155, 148, 84, 9, 161, 212, 33, 105, 83, 5, 210, 44, 138, 42, 129, 16, 13, 54, 148, 146, 54, 149, 74, 33, 164, 168, 31, 106, 85, 245, 80, 169, 170, 148, 19, 138, 34, 34, 113, 236, 241, 81, 176, 93, 228, 139, 111, 245, 209, 28, 48, 182, 154, 88, 15, 168, 84, 95, 44, 249, 200, 145, 219, 174, 125, 226, 200, 145, 35, 183, 206, 236, 123, 251, 127, 251, 252, 214, 148, 115, 21, 14, 214, 239, 205, 238, 204, 206, 204, 206, 155, 221, 199, 245, 155, 253, 151, 151, 23, 83, 125, 183, 110, 246, 247, 173, 62, 125, 246, 66, 211, 188, 218, 232, 20, 228, 190, 172, 9, 89, 147, 126, 187, 74, 15, 187, 66, 30, 116, 10, 106, 147, 176, 210, 41, 116, 10, 66, 109, 202, 138, 172, 171, 156, 144, 21, 149, 231, 249, 140, 175, 84, 94, 250, 178, 210, 174, 166, 46, 145, 153, 207, 104, 40, 75, 250, 127, 242, 244, 117, 154, 190, 171, 54, 88, 175, 166, 49, 31, 44, 162, 54, 197, 24, 175, 160, 54, 84, 190, 93, 37, 141, 13, 233, 119, 10, 227, 169, 107, 100, 224, 201, 5, 13, 200, 127, 104, 98, 142, 245, 34, 91, 162, 219, 216, 136, 106, 74, 159, 252, 171, 201, 29, 154, 145, 37, 103, 105, 124, 147, 166, 145, 205, 15, 245, 140, 1, 210, 219, 146, 123, 106, 139, 70, 3, 73, 138, 23, 163, 231, 188, 202, 90, 210, 65, 90, 116, 139, 211, 99, 201, 174, 145, 169, 9, 33, 247, 141, 34, 39, 78, 238, 176, 162, 94, 204, 40, 110, 115, 52, 49, 99, 183, 200, 11, 94, 52, 207, 78, 179, 97, 140, 12, 56, 36, 121, 142, 201, 146, 12, 169, 156, 113, 133, 54, 195, 182, 74, 235, 211, 115, 147, 70, 242, 202, 227, 60, 26, 207, 218, 117, 202, 10, 175, 105, 91, 238, 39, 27, 190, 29, 78, 187, 110, 135, 115, 91, 121, 218, 233, 13, 33, 183, 181, 182, 29, 65, 74, 175, 206, 169, 221, 139, 37, 196, 99, 11, 181, 40, 244, 64, 209, 74, 199, 93, 218, 198, 125, 218, 194, 58, 89, 37, 111, 154, 244, 72, 197, 35, 107, 157, 66, 187, 138, 56, 172, 17, 174, 3, 40, 15, 67, 153, 3, 210, 251, 90, 225, 242, 132, 234, 61, 149, 227, 97, 118, 140, 74, 97, 159, 75, 72, 23, 128, 174, 85, 236, 136, 67, 118, 55, 169, 200, 133, 182, 103, 77, 25, 138, 175, 105, 167, 130, 220, 218, 225, 183, 192, 150, 90, 117, 245, 227, 242, 162, 9, 173, 171, 182, 162, 145, 161, 88, 125, 69, 242, 183, 77, 141, 89, 70, 186, 234, 204, 54, 98, 215, 90, 36, 127, 223, 81, 111, 209, 104, 170, 135, 52, 170, 187, 72, 250, 94, 162, 246, 236, 85, 146, 245, 103, 121, 221, 85, 131, 209, 200, 32, 234, 208, 10, 219, 212, 98, 36, 26, 118, 215, 99, 44, 47, 177, 154, 180, 147, 24, 214, 101, 44, 85, 86, 109, 70, 242, 209, 243, 234, 211, 142, 53, 89, 163, 209, 232, 189, 222, 117, 26, 77, 186, 127, 126, 173, 90, 174, 246, 144, 143, 158, 87, 179, 214, 150, 37, 234, 54, 94, 74, 118, 237, 70, 35, 55, 218, 212, 132, 169, 225, 110, 153, 158, 105, 58, 9, 181, 78, 222, 255, 192, 35, 148, 181, 71, 217, 240, 66, 31, 155, 58, 242, 208, 76, 148, 9, 109, 47, 20, 79, 210, 123, 240, 151, 218, 164, 117, 27, 162, 123, 6, 53, 117, 58, 109, 196, 194, 236, 196, 194, 220, 196, 66, 122, 42, 84, 249, 168, 123, 94, 58, 243, 233, 148, 24, 19, 58, 54, 95, 231, 22, 51, 198, 67, 157, 153, 132, 206, 76, 160, 195, 71, 154, 31, 28, 119, 23, 213, 156, 13, 52, 155, 250, 165, 96, 253, 11, 107, 206, 105, 77, 22, 243, 57, 196, 37, 227, 214, 92, 114, 172, 153, 22, 99, 156, 253, 118, 93, 86, 196, 39, 98, 50, 182, 62, 167, 155, 207, 53, 151, 173, 207, 29, 94, 216, 182, 30, 146, 173, 224, 16, 239, 182, 208, 59, 144, 204, 84, 16, 200, 182, 126, 35, 14, 120, 200, 189, 248, 156, 67, 51, 173, 83, 192, 243, 245, 251, 153, 165, 223, 30, 174, 39, 54, 58, 19, 108, 52, 21, 99, 142, 95, 87, 151, 206, 35, 135, 78, 50, 92, 221, 27, 246, 221, 22, 18, 101, 200, 33, 202, 93, 250, 109, 136, 71, 233, 76, 56, 235, 43, 71, 90, 167, 173, 117, 102, 105, 29, 6, 190, 40, 137, 224, 133, 213, 77, 55, 238, 182, 89, 115, 209, 145, 167, 153, 46, 107, 118, 182, 131, 142, 239, 242, 254, 191, 252, 154, 214, 150, 200, 17, 239, 34, 126, 125, 225, 176, 150, 209, 251, 103, 57, 22, 89, 233, 218, 72, 99, 229, 137, 195, 202, 76, 183, 79, 177, 151, 194, 17, 161, 49, 246, 173, 35, 85, 31, 39, 140, 153, 242, 34, 113, 147, 46, 145, 53, 125, 72, 228, 249, 234, 122, 33, 147, 153, 164, 201, 58, 247, 86, 174, 154, 184, 201, 30, 33, 187, 76, 206, 246, 50, 201, 94, 230, 72, 188, 119, 174, 201, 228, 91, 168, 91, 24, 103, 159, 250, 122, 86, 187, 230, 59, 53, 239, 147, 187, 251, 84, 193, 53, 236, 219, 172, 224, 130, 198, 227, 180, 221, 211, 197, 55, 11, 147, 223, 255, 180, 52, 47, 94, 76, 78, 7, 157, 59, 186, 236, 191, 146, 7, 184, 97, 221, 160, 54, 191, 69, 102, 252, 248, 185, 48, 72, 139, 29, 4, 187, 73, 26, 129, 236, 170, 90, 39, 169, 57, 9, 6, 121, 62, 159, 83, 124, 118, 132, 178, 43, 223, 45, 46, 25, 156, 7, 14, 4, 103, 12, 127, 121, 88, 55, 213, 186, 245, 204, 55, 184, 90, 16, 47, 100, 87, 181, 150, 177, 220, 31, 156, 72, 120, 126, 7, 207, 234, 119, 28, 91, 31, 68, 66, 243, 161, 65, 199, 169, 118, 16, 183, 224, 33, 222, 171, 240, 232, 29, 91, 93, 121, 240, 124, 37, 248, 178, 184, 190, 250, 120, 237, 151, 231, 43, 98, 113, 97, 254, 75, 45, 120, 87, 54, 228, 223, 186, 199, 240, 231, 17, 219, 160, 67, 44, 188, 44, 4, 45, 79, 200, 151, 124, 232, 241, 7, 203, 215, 107, 15, 86, 127, 157, 30, 15, 147, 176, 244, 88, 79, 28, 190, 51, 76, 71, 226, 58, 185, 64, 86, 104, 139, 245, 119, 151, 202, 182, 57, 242, 236, 248, 232, 27, 225, 223, 184, 129, 180, 129, 135, 6, 230, 13, 44, 27, 248, 193, 192, 207, 6, 158, 26, 120, 102, 96, 205, 192, 111, 6, 188, 75, 134, 254, 0, 21, 65, 37, 80, 25, 84, 5, 249, 160, 6, 168, 5, 58, 4, 29, 129, 20, 232, 24, 116, 2, 58, 5, 157, 129, 188, 203, 240, 15, 84, 4, 149, 64, 101, 80, 21, 228, 131, 26, 160, 22, 232, 16, 116, 4, 82, 160, 99, 208, 9, 232, 20, 116, 6, 242, 222, 132, 127, 160, 34, 168, 4, 42, 131, 170, 32, 31, 212, 0, 181, 64, 135, 160, 35, 144, 2, 29, 131, 78, 64, 167, 160, 51, 144, 215, 7, 255, 64, 69, 80, 9, 84, 6, 85, 65, 62, 168, 1, 106, 129, 14, 65, 71, 32, 5, 58, 6, 157, 128, 78, 65, 103, 32, 239, 10, 252, 3, 21, 65, 37, 80, 25, 84, 5, 249, 160, 6, 168, 5, 58, 4, 29, 129, 20, 232, 24, 116, 2, 58, 5, 157, 129, 188, 183, 224, 31, 168, 8, 42, 129, 202, 160, 42, 200, 7, 53, 64, 45, 208, 200, 240, 157, 219, 250, 31, 32, 47, 249, 216, 167, 207, 22, 234, 194, 13, 238, 3, 210, 127, 221, 0, 94, 55, 128, 215, 13, 64, 251, 247, 255, 110, 0, 3, 186, 1, 212, 248, 190, 36, 119, 71, 6, 254, 5, 85, 221, 193, 32, 174, 21, 0, 0 }).DefaultView;
        }
        /// <summary>
        /// Puts a check box into the third row of every column except the last three in the column
        /// collection.
        /// </summary>
        private void Add_CheckBox()
        {
            // Invoke at Background priority lets higher-priority work, such as layout, run before
            // the delegate. This gives the grid a chance to create the cells the loop reads.
            this.Dispatcher.Invoke(() =>
            {
                // Any exception aborts the rest of the pass and is swallowed. This includes a grid
                // with fewer than three rows or a cell whose header or tag is null.
                try
                {
                    // If the list is null, it is only recreated on this call and no boxes are
                    // placed.
                    if (checkBoxes == null)
                    {
                        checkBoxes = new List<CheckBox>();
                    }
                    else
                    {
                        // Loops over a copy, because removing entries from the list while
                        // enumerating it directly would throw.
                        foreach (CheckBox checkBox in checkBoxes.ToList())
                        {
                            string tag = checkBox.Tag.ToString();
                            // A count of zero means no column header text equals the box's tag any
                            // more.
                            if (dtg_edit.Columns.AsEnumerable().Count(c => c.Header.ToString().Equals(tag)) == 0)
                            {
                                checkBoxes.Remove(checkBox);
                            }
                        }
                        // The bound is the field count of the third row minus 3. For example, with
                        // 10 fields, i runs from 0 to 6. Because of the reversal in
                        // dtg_edit_AutoGeneratedColumns, the skipped positions 7 to 9 are the
                        // read-only column and the two collapsed columns.
                        for (int i = 0; i < ((System.Data.DataRowView)(dtg_edit.Items[2])).Row.ItemArray.Length - 3; i++)
                        {
                            string tag = dtg_edit.Columns[i].Header.ToString();
                            // If no cell is found for this row and column, that column is skipped
                            // on this pass.
                            var cell = UI.getCell(dtg_edit, 2, i);
                            // A cell already showing a check box is left alone. Otherwise the
                            // column's existing box is reused if there is one, and a new box is
                            // made only when none has this tag.
                            if (cell != null)
                                if (!(cell.Content is CheckBox))
                                    if (checkBoxes.AsEnumerable().Count(c => c.Tag.Equals(tag)) == 0)
                                    {
                                        CheckBox checkBox = CreateCheckBox(tag);
                                        checkBoxes.Add(checkBox);
                                        cell.VerticalContentAlignment = VerticalAlignment.Center;
                                        cell.HorizontalContentAlignment = HorizontalAlignment.Center;
                                        // Leaves edit mode before the content is swapped, so the
                                        // check box replaces the cell's normal content.
                                        cell.IsEditing = false;
                                        cell.Content = checkBox;
                                    }
                                    else
                                        cell.Content = checkBoxes.AsEnumerable().First(c => c.Tag.Equals(tag));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }, DispatcherPriority.Background);
        }
        /// <summary>
        /// The box is turned 90 degrees to match the rotated text in dtg_edit's cells. Its Tag
        /// carries the column header that Add_CheckBox uses as a key.
        /// </summary>
        private CheckBox CreateCheckBox(string tag)
        {
            return new CheckBox()
            {
                BorderThickness = new Thickness(0),
                FlowDirection = FlowDirection.RightToLeft,
                LayoutTransform = new RotateTransform(90),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Tag = tag,
                IsEnabled = !checkBoxLocked,
                IsChecked = false,
            };
        }
        /// <summary>
        /// Closing goes to Inside, and both Outside and Inside go to Outside. The method has no
        /// await, so it runs to the end synchronously.
        /// </summary>
        private async void Anim_Completed(object sender, EventArgs e)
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
        /// <summary>
        /// Rotates the text of every text column, reverses the column order, and rearranges the
        /// scroll bars of the grid's ScrollViewer.
        /// </summary>
        private void dtg_edit_AutoGeneratedColumns(object sender, EventArgs e)
        {
            // A single 90-degree rotation, shared by both styles of every text column.
            TransformGroup group = new TransformGroup();
            group.Children.Add(new RotateTransform(90));
            foreach (DataGridColumn column in dtg_edit.Columns)
            {
                if (column is DataGridTextColumn)
                {
                    DataGridTextColumn c = column as DataGridTextColumn;
                    // The new style takes the old style's TargetType and BasedOn, so it derives
                    // from the same base. It does not copy the old style's own setters.
                    Style style = new Style(c.ElementStyle.TargetType, c.ElementStyle.BasedOn);
                    style.Setters.Add(new Setter(TextBox.MarginProperty, new Thickness()
                    {
                        Left = 0,
                        Right = 0,
                        Top = 2,
                        Bottom = 2
                    }));
                    // Turns each cell's text by 90 degrees, so values read along the grid's
                    // sideways columns.
                    style.Setters.Add(new Setter(TextBox.LayoutTransformProperty, group));
                    style.Setters.Add(new Setter(TextBox.HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    // The editing style gets the same margin, rotation and centring, so the
                    // editing box lines up with the displayed text.
                    Style s = new Style(c.EditingElementStyle.TargetType, c.EditingElementStyle.BasedOn);
                    s.Setters.Add(new Setter(TextBox.MarginProperty, new Thickness()
                    {
                        Left = 0,
                        Right = 0,
                        Top = 2,
                        Bottom = 2
                    }));
                    s.Setters.Add(new Setter(TextBox.LayoutTransformProperty, group));
                    s.Setters.Add(new Setter(TextBox.HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    c.ElementStyle = style;
                    c.EditingElementStyle = s;
                }
            }
            // The columns are copied out because the collection is cleared next. They are re-added
            // in reverse order, so the first fields of the table end up at the end of the
            // collection. The indexes used below and in Add_CheckBox depend on this.
            List<DataGridColumn> columns = new List<DataGridColumn>();
            foreach (DataGridColumn _column in (dtg_edit.Columns))
            {
                columns.Add(_column);
            }
            dtg_edit.Columns.Clear();
            columns.Reverse();
            foreach (DataGridColumn _column in columns)
            {
                dtg_edit.Columns.Add(_column);
            }
            // ApplyTemplate makes sure the template's parts exist before FindName looks up the
            // vertical scroll bar by its part name.
            ScrollViewer scrollViewer = UI.GetVisualChild<ScrollViewer>(dtg_edit);
            scrollViewer.ApplyTemplate();
            ScrollBar scrollBar = scrollViewer.Template.FindName("PART_VerticalScrollBar", scrollViewer) as ScrollBar;
            // Anything in the scroll bar's parent grid at column 0, row 1 is moved to column 1
            // with a span of 1. This frees the spot that the vertical scroll bar takes next.
            Grid mgrid = scrollBar.Parent as Grid;
            foreach (var item in mgrid.Children)
            {
                if (Grid.GetColumn(item as UIElement) == 0 && Grid.GetRow(item as UIElement) == 1)
                {
                    Grid.SetColumn(item as UIElement, 1);
                    Grid.SetColumnSpan(item as UIElement, 1);
                }
            }
            // Moves the vertical scroll bar into column 0, row 1. The 180-degree render rotation
            // applied right after turns the whole grid around, so column 0 is drawn on the
            // opposite side.
            Grid.SetColumn(scrollBar, 0);
            Grid.SetRow(scrollBar, 1);
            ((Border)VisualTreeHelper.GetChild(dtg_edit, 0)).RenderTransformOrigin = new Point(0.5, 0.5);
            ((Border)VisualTreeHelper.GetChild(dtg_edit, 0)).RenderTransform = new RotateTransform(180);

            // Both bars are always shown, so the layout of the moved parts does not change as
            // content grows.
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Handled as a preview, so the wheel scrolls sideways before the grid's own vertical
            // scrolling can react.
            dtg_edit.AddHandler(DataGrid.PreviewMouseWheelEvent, new RoutedEventHandler(DataGridMouseWheelHorizontal));
            // With the reversed order, the third column from the end holds the third field of the
            // table. For example, with 10 columns this is index 7. Cells in this column cannot be
            // edited.
            dtg_edit.Columns[dtg_edit.Columns.Count - 3].IsReadOnly = true;
            scrollViewer.ScrollToRightEnd();
            // The last two columns, which are the first two fields of the table after the
            // reversal, are hidden. They also fall outside the Add_CheckBox loop.
            dtg_edit.Columns[dtg_edit.Columns.Count - 1].Visibility = Visibility.Collapsed;
            dtg_edit.Columns[dtg_edit.Columns.Count - 2].Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Moves the horizontal offset by the wheel delta. For example, one notch of +120 at offset
        /// 300 asks for offset 420. Setting Handled stops the wheel from also scrolling vertically.
        /// </summary>
        private void DataGridMouseWheelHorizontal(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs mo = (MouseWheelEventArgs)e;
            double f = mo.Delta;
            ScrollViewer scrollViewer = UI.GetVisualChild<ScrollViewer>(dtg_edit);
            double i = scrollViewer.HorizontalOffset;
            scrollViewer.ScrollToHorizontalOffset(i + f);
            e.Handled = true;
        }
        /// <summary>
        /// Runs on every Loaded event, so each load reloads both lists and places the check boxes
        /// again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) =>
                                                                                EconomicFeed_LayoutUpdated();
        /// <summary>
        /// Passes the edited value on through LastEdit.text. Text that parses as a double is stored
        /// in its re-formatted form. Anything else, including non-numeric text, is stored exactly
        /// as typed.
        /// </summary>
        private void dtg_edit_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // The cell is found by the column's DisplayIndex, and its content is cast to TextBox,
            // which throws if the cell holds something else. Parsing uses the current culture, so
            // "1.50" becomes "1.5".
            var cell = UI.getCell(dtg_edit, e.Row.GetIndex(), e.Column.DisplayIndex);
            if (cell != null && double.TryParse(((TextBox)cell.Content).Text, out double result))
            {
                LastEdit.text = result.ToString();
            }
            else
            {
                // If this second lookup also gives no cell, LastEdit.text keeps its previous
                // value.
                cell = UI.getCell(dtg_edit, e.Row.GetIndex(), e.Column.DisplayIndex);
                if (cell != null)
                    LastEdit.text = ((TextBox)cell.Content).Text;
            }
        }
        private void Border_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
            // Res_opacity takes the sender's size, so it covers the sender at its size each time
            // that size changes.
            Res_opacity.Width = ((Border)sender).ActualWidth;
            Res_opacity.Height = ((Border)sender).ActualHeight;
        }
        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The sender is only cast to UIElement, so this handler can serve any element. It
            // passes the new IsEnabled value on to UI.StylishIsEnabled.
            UIElement button = (UIElement)sender;
            if (button.IsEnabled)
                UI.StylishIsEnabled(button, true);
            else
                UI.StylishIsEnabled(button, false);
        }
        /// <summary>
        /// The order matters. Add_CheckBox reads the third row of dtg_edit, so it has to run after
        /// loadNewAnalyses has bound the rows.
        /// </summary>
        void EconomicFeed_LayoutUpdated()
        {
            // Binds lsv_res to the DefaultView of a second embedded table, made by
            // Constants.Deserial in the same way as in loadNewAnalyses.
            lsv_res.ItemsSource = Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 141, 86, 93, 111, 76, 81, 20, 13, 161, 145, 81, 28, 105, 17, 105, 181, 71, 137, 180, 132, 120, 226, 185, 33, 225, 193, 155, 95, 32, 65, 226, 129, 223, 96, 152, 59, 115, 49, 190, 191, 234, 155, 65, 103, 230, 170, 94, 51, 119, 218, 106, 69, 241, 47, 206, 153, 121, 243, 23, 60, 120, 100, 173, 125, 238, 157, 233, 53, 45, 94, 154, 123, 246, 218, 123, 159, 125, 214, 94, 123, 79, 215, 247, 101, 214, 158, 189, 112, 234, 252, 25, 181, 170, 191, 47, 179, 250, 220, 105, 181, 166, 127, 32, 211, 99, 62, 152, 154, 9, 212, 175, 145, 193, 129, 204, 186, 102, 104, 243, 38, 180, 158, 186, 184, 11, 199, 53, 102, 202, 250, 42, 203, 207, 117, 166, 98, 106, 192, 166, 212, 37, 30, 119, 53, 171, 60, 152, 178, 205, 217, 130, 54, 145, 245, 91, 69, 83, 214, 173, 70, 107, 70, 155, 16, 9, 103, 76, 168, 46, 211, 115, 207, 138, 158, 141, 3, 75, 157, 115, 127, 79, 27, 117, 60, 61, 122, 30, 72, 192, 86, 81, 219, 172, 245, 109, 238, 251, 197, 162, 205, 154, 64, 155, 114, 179, 106, 34, 19, 160, 92, 223, 132, 218, 52, 240, 158, 130, 202, 51, 104, 223, 202, 65, 53, 123, 147, 65, 56, 39, 17, 5, 70, 236, 76, 23, 84, 162, 179, 41, 155, 74, 147, 197, 132, 48, 231, 149, 79, 191, 109, 41, 63, 176, 152, 35, 91, 205, 80, 93, 33, 186, 37, 141, 86, 129, 214, 77, 89, 93, 37, 182, 253, 15, 140, 57, 89, 25, 240, 107, 196, 15, 165, 112, 187, 136, 67, 197, 22, 80, 167, 187, 94, 108, 168, 37, 210, 214, 115, 193, 173, 98, 179, 218, 42, 170, 162, 60, 248, 159, 193, 230, 61, 175, 178, 57, 68, 92, 239, 142, 136, 15, 225, 10, 119, 220, 96, 196, 38, 48, 50, 109, 61, 150, 30, 8, 33, 55, 151, 121, 114, 136, 94, 148, 77, 77, 221, 34, 214, 7, 164, 129, 35, 248, 102, 5, 78, 127, 183, 137, 172, 63, 122, 244, 216, 201, 196, 114, 135, 150, 161, 46, 98, 145, 41, 176, 249, 196, 233, 110, 183, 19, 69, 155, 188, 206, 57, 221, 163, 211, 32, 170, 244, 113, 132, 60, 150, 201, 115, 223, 61, 37, 2, 63, 62, 30, 26, 91, 31, 208, 170, 87, 42, 161, 61, 44, 15, 93, 112, 137, 154, 232, 88, 39, 104, 221, 32, 47, 106, 219, 30, 73, 75, 173, 135, 90, 152, 101, 14, 50, 68, 80, 73, 10, 11, 165, 51, 182, 32, 242, 68, 178, 136, 74, 53, 149, 78, 240, 99, 33, 214, 204, 210, 193, 204, 3, 11, 52, 181, 2, 44, 167, 158, 16, 219, 220, 174, 191, 29, 243, 52, 109, 111, 79, 241, 51, 215, 136, 69, 90, 93, 27, 226, 209, 80, 207, 187, 245, 220, 42, 66, 145, 56, 98, 42, 94, 72, 62, 137, 195, 8, 64, 16, 112, 41, 64, 10, 47, 37, 170, 109, 119, 221, 21, 198, 41, 137, 87, 233, 40, 145, 67, 3, 252, 150, 132, 184, 78, 212, 52, 239, 81, 175, 211, 222, 102, 142, 247, 67, 60, 111, 104, 31, 233, 178, 107, 179, 64, 69, 242, 206, 186, 8, 85, 189, 21, 230, 59, 69, 210, 54, 41, 15, 150, 165, 176, 32, 189, 227, 99, 165, 244, 178, 232, 190, 83, 92, 30, 189, 168, 48, 223, 12, 233, 103, 69, 56, 200, 208, 162, 35, 214, 67, 68, 197, 233, 9, 41, 56, 74, 224, 72, 239, 39, 19, 129, 227, 9, 127, 243, 170, 74, 151, 173, 9, 134, 241, 50, 117, 218, 181, 62, 126, 228, 132, 10, 92, 45, 4, 185, 167, 204, 100, 59, 236, 157, 107, 87, 28, 230, 187, 201, 132, 125, 74, 86, 69, 108, 151, 254, 215, 185, 36, 216, 61, 193, 223, 59, 105, 196, 56, 132, 216, 156, 160, 93, 176, 233, 84, 44, 238, 131, 117, 17, 61, 247, 161, 61, 54, 39, 116, 115, 31, 186, 94, 33, 117, 200, 48, 25, 216, 136, 111, 194, 188, 240, 147, 128, 30, 61, 54, 62, 62, 166, 62, 184, 250, 177, 140, 109, 86, 246, 178, 219, 169, 96, 166, 22, 139, 135, 20, 66, 49, 148, 104, 135, 57, 85, 39, 122, 144, 228, 130, 183, 148, 19, 110, 226, 173, 158, 30, 149, 233, 109, 96, 9, 35, 39, 43, 205, 143, 169, 136, 97, 61, 40, 9, 219, 71, 53, 150, 114, 223, 201, 205, 65, 138, 248, 32, 168, 106, 134, 46, 59, 172, 71, 86, 173, 191, 188, 207, 108, 188, 123, 151, 212, 64, 82, 220, 67, 81, 234, 156, 35, 52, 18, 150, 179, 169, 26, 213, 199, 100, 66, 114, 242, 242, 48, 29, 57, 159, 108, 245, 4, 197, 120, 123, 113, 131, 125, 224, 11, 201, 122, 76, 112, 124, 250, 113, 155, 63, 17, 59, 12, 41, 230, 156, 180, 34, 249, 49, 43, 59, 199, 100, 51, 44, 144, 153, 165, 43, 84, 68, 8, 242, 63, 51, 122, 163, 188, 39, 112, 23, 226, 161, 139, 206, 88, 130, 177, 238, 228, 11, 227, 23, 49, 114, 46, 56, 231, 178, 42, 10, 234, 43, 141, 187, 101, 11, 112, 145, 123, 162, 87, 235, 107, 86, 143, 171, 176, 77, 176, 116, 66, 166, 85, 223, 232, 218, 159, 140, 76, 178, 4, 180, 214, 123, 213, 143, 33, 64, 25, 183, 63, 197, 240, 147, 134, 209, 255, 251, 47, 0, 238, 191, 134, 132, 158, 63, 23, 180, 164, 202, 14, 3, 235, 77, 118, 155, 152, 46, 13, 15, 246, 254, 6, 160, 218, 90, 109, 217, 8, 0, 0 }).DefaultView;
            loadNewAnalyses();
            Add_CheckBox();
        }
        #endregion
    }
}
