/*
 * Runs the code-behind of a WPF user control that sets up selection popups and three data grids at
 * run time. The constructor fills the popups, binds the edit grid to a deserialized table and
 * zeroes that table's first row. When the edit grid generates its columns, a handler rotates the
 * cell text, reverses the column order, moves the vertical scroll bar and turns the grid 180
 * degrees, and a wheel handler turns wheel motion into horizontal scrolling. Size-change handlers
 * tie overlay sizes and column widths to their host borders and share the minwidth field; the
 * needs grid is rebound to a newly deserialized table on each resize.
 */
namespace PelriBex.Presentation.Menus
{
    using System.Collections.Generic;
    using System.Data;
    using Presentation.Controls;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using Domain;
    using System.Diagnostics;
    using System;

    public partial class Needs : UserControl
    {
        #region define
        List<string> types;
        /// <summary>
        /// The constructor adds the same header string here and to rg_birdType_copy_bank, so index
        /// i in this list matches item i in that popup.
        /// </summary>
        List<string> btypes;
        bool tab;
        /// <summary>
        /// Holds the width of whichever border last raised Border_SizeChanged_dtg_needs or
        /// Border_SizeChanged_desirable, so the most recent resize of either one sets it.
        /// </summary>
        double minwidth;
        #endregion

        public Needs()
        {
            // Must run first: the rg_, dtg_ and txt_ controls used below are only created by the
            // XAML load in InitializeComponent.
            InitializeComponent();
            btypes = new List<string>();

            types = new List<string> { " مقـدار(میانگین)" };

            // The item is added before SelectedIndex is set, so index 0 points at an existing
            // entry.
            rg_Type.Add(new DM_Popup { Header = "مرغ گوشتی", Id = 0 });
            rg_Type.SelectedIndex = 0;
            rg_birdType_copy_bank.Add(new DM_Popup { Header = "مرغ گوشتی" });
            btypes.Add("مرغ گوشتی");

            // This popup gets one entry with Id 0; its selection is set near the end of the
            // constructor, together with rg_birdType_copy_bank.
            rg_NeedRef.Add(new DM_Popup { Header = "کاتالوگ ها", Id = 0 });
            // Six categories are added as plain strings rather than DM_Popup objects, and the
            // first of them is selected right after.
            rg_mat_category.Add("سایر معیار\u200Cهای انرژی");
            rg_mat_category.Add("سایر پایه اسید آمینه ای");
            rg_mat_category.Add("پایه اسید آمینه کل");
            rg_mat_category.Add("پایه اسید آمینه قابل هضم");
            rg_mat_category.Add("سایر پایه های پروتئینی");
            rg_mat_category.Add("سایر");
            rg_mat_category.SelectedIndex = 0;

            // The first item is marked IsChecked and SelectedIndex is then set to 0, so the
            // checked flag and the selection point at the same item.
            rg_searchType.SetItems(
                  new DM_Popup
                  {
                      Header = "نام",
                      IsChecked = true
                  },
                  new DM_Popup
                  {
                      Header = "مرحله جیره نویسی"
                  });

            rg_searchType.SelectedIndex = 0;

            // Only the IsChecked flag marks the first item here; no SelectedIndex is assigned to
            // this popup afterwards.
            rg_weekDay.SetItems(
                  new DM_Popup
                  {
                      Header = "سن به روز",
                      IsChecked = true
                  },
                  new DM_Popup
                  {
                      Header = "سن به هفته"

                  });

            // The deserialized table's DefaultView becomes the grid's item source. This must
            // happen before initDtEdit, which reads Items[0].
            dtg_edit.ItemsSource =
                 #region Deserialization
 Constants.Deserial(new byte[] {
31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 141, 87, 77, 108, 27, 69, 20, 110, 77, 82, 210, 52, 4, 55, 13, 63, 34, 13, 221, 168, 66, 178, 21, 165, 141, 237, 16, 82, 104, 180, 9, 73, 147, 70, 252, 8, 132, 56, 32, 69, 72, 61, 133, 170, 74, 69, 142, 112, 194, 33, 177, 221, 200, 82, 149, 27, 230, 230, 32, 197, 181, 5, 53, 27, 7, 9, 115, 176, 228, 86, 28, 130, 56, 144, 83, 103, 236, 147, 15, 28, 220, 19, 70, 2, 41, 55, 222, 155, 221, 121, 59, 235, 29, 135, 88, 74, 244, 237, 155, 121, 223, 188, 247, 230, 155, 55, 187, 231, 46, 244, 6, 150, 230, 131, 93, 131, 23, 122, 187, 86, 111, 221, 190, 43, 208, 21, 190, 81, 79, 179, 18, 43, 24, 124, 147, 167, 88, 142, 21, 1, 176, 95, 216, 143, 245, 180, 193, 19, 48, 148, 99, 123, 6, 62, 179, 92, 61, 93, 79, 7, 79, 131, 207, 91, 44, 199, 19, 204, 170, 125, 131, 115, 214, 97, 198, 3, 190, 129, 94, 5, 1, 83, 54, 35, 223, 52, 66, 181, 124, 61, 205, 55, 120, 170, 150, 7, 143, 13, 102, 213, 211, 225, 224, 89, 32, 88, 60, 33, 1, 251, 25, 38, 38, 209, 207, 229, 50, 218, 201, 46, 242, 10, 179, 32, 244, 2, 219, 133, 25, 9, 131, 61, 132, 241, 77, 152, 6, 156, 175, 137, 25, 125, 224, 183, 197, 246, 248, 22, 140, 218, 150, 32, 46, 6, 207, 41, 158, 80, 172, 253, 176, 232, 22, 214, 66, 177, 157, 5, 170, 81, 131, 149, 164, 35, 44, 99, 177, 93, 116, 20, 139, 73, 199, 29, 204, 198, 67, 54, 8, 81, 224, 162, 41, 12, 26, 137, 105, 164, 79, 99, 73, 97, 78, 138, 101, 128, 39, 101, 40, 172, 232, 97, 133, 245, 225, 185, 2, 35, 41, 30, 199, 58, 202, 200, 106, 69, 168, 10, 174, 169, 50, 247, 2, 135, 165, 166, 83, 43, 170, 233, 188, 196, 227, 34, 232, 13, 131, 237, 8, 111, 53, 131, 160, 88, 29, 75, 187, 231, 41, 72, 28, 25, 10, 110, 234, 182, 163, 82, 142, 97, 216, 198, 18, 108, 97, 17, 88, 33, 154, 10, 60, 90, 240, 87, 168, 167, 107, 121, 202, 67, 25, 65, 29, 144, 243, 16, 57, 99, 66, 98, 95, 97, 59, 21, 215, 75, 60, 137, 195, 24, 24, 72, 161, 132, 18, 18, 2, 64, 213, 184, 59, 162, 177, 13, 251, 29, 81, 104, 123, 202, 148, 1, 239, 154, 106, 41, 32, 44, 216, 118, 148, 157, 162, 34, 87, 87, 31, 45, 205, 203, 212, 218, 180, 229, 142, 12, 120, 244, 229, 218, 159, 147, 26, 83, 72, 218, 116, 166, 146, 168, 90, 115, 237, 47, 107, 244, 230, 142, 6, 59, 88, 93, 221, 185, 214, 23, 125, 218, 83, 87, 241, 235, 79, 137, 186, 77, 131, 238, 72, 63, 233, 80, 73, 91, 106, 209, 53, 13, 233, 245, 232, 169, 139, 71, 147, 106, 17, 29, 93, 122, 74, 165, 104, 211, 181, 143, 28, 167, 79, 53, 87, 191, 70, 221, 209, 75, 157, 117, 234, 78, 186, 124, 188, 86, 149, 80, 59, 216, 71, 142, 211, 172, 178, 101, 62, 221, 122, 165, 164, 106, 215, 29, 57, 95, 131, 38, 12, 13, 119, 75, 246, 76, 217, 73, 160, 117, 226, 254, 219, 17, 145, 172, 227, 80, 141, 184, 19, 99, 69, 100, 238, 208, 184, 149, 16, 124, 142, 121, 12, 206, 193, 247, 226, 82, 41, 27, 237, 51, 160, 169, 195, 117, 98, 204, 77, 142, 206, 77, 141, 206, 69, 198, 29, 151, 43, 237, 243, 34, 209, 55, 199, 141, 144, 33, 114, 179, 68, 109, 105, 70, 216, 241, 153, 240, 249, 76, 216, 62, 80, 7, 244, 193, 68, 78, 234, 57, 105, 123, 86, 196, 161, 64, 255, 19, 123, 78, 9, 79, 52, 227, 61, 132, 146, 209, 123, 46, 104, 214, 140, 24, 33, 172, 126, 173, 200, 114, 198, 27, 198, 152, 103, 125, 44, 55, 222, 107, 58, 174, 105, 77, 20, 42, 215, 53, 224, 130, 7, 13, 67, 231, 68, 162, 227, 118, 34, 59, 226, 68, 236, 227, 144, 126, 241, 41, 141, 103, 68, 148, 0, 231, 139, 243, 153, 128, 255, 29, 66, 247, 109, 116, 212, 222, 104, 16, 99, 18, 143, 171, 206, 231, 186, 198, 199, 159, 174, 232, 13, 37, 61, 131, 79, 134, 152, 34, 123, 0, 255, 203, 198, 245, 72, 212, 153, 117,
83, 83, 214, 152, 178, 206, 36, 172, 131, 0, 228, 157, 51, 236, 3, 43, 154, 174, 55, 108, 185, 230, 188, 166, 78, 19, 109, 108, 106, 181, 237, 142, 175, 139, 254, 255, 226, 138, 9, 38, 8, 36, 126, 146, 184, 102, 52, 108, 81, 177, 127, 74, 96, 46, 75, 219, 70, 74, 150, 69, 13, 203, 68, 123, 76, 158, 67, 161, 201, 80, 146, 189, 167, 41, 213, 235, 62, 50, 41, 47, 48, 87, 224, 37, 178, 32, 46, 137, 20, 190, 155, 158, 136, 50, 234, 167, 44, 98, 111, 69, 213, 120, 41, 59, 164, 172, 163, 156, 236, 68, 137, 81, 38, 193, 188, 119, 44, 165, 255, 20, 138, 22, 134, 213, 135, 190, 158, 16, 161, 89, 90, 207, 203, 16, 110, 9, 20, 92, 160, 125, 155, 52, 80, 208, 244, 24, 83, 123, 186, 241, 238, 220, 216, 7, 31, 47, 204, 26, 119, 199, 98, 118, 231, 70, 13, 67, 176, 73, 188, 0, 246, 233, 13, 235, 60, 180, 249, 45, 160, 177, 188, 247, 66, 63, 44, 182, 111, 239, 38, 120, 216, 182, 30, 190, 14, 86, 121, 19, 244, 227, 124, 188, 167, 240, 238, 112, 108, 221, 239, 207, 47, 72, 56, 75, 176, 207, 190, 99, 64, 94, 146, 29, 223, 84, 139, 202, 51, 190, 193, 21, 236, 124, 201, 214, 35, 188, 36, 115, 175, 125, 35, 209, 243, 243, 244, 204, 191, 166, 107, 235, 85, 215, 40, 63, 52, 224, 58, 21, 1, 210, 91, 240, 0, 238, 149, 115, 245, 134, 86, 87, 174, 222, 89, 177, 191, 44, 206, 173, 222, 88, 91, 190, 179, 98, 204, 207, 205, 190, 45, 12, 47, 176, 50, 251, 73, 244, 152, 36, 110, 69, 65, 124, 153, 56, 47, 11, 118, 203, 51, 216, 15, 120, 233, 225, 7, 203, 59, 107, 87, 87, 63, 141, 133, 157, 34, 44, 220, 16, 19, 135, 122, 78, 189, 50, 140, 159, 90, 235, 252, 43, 136, 3, 168, 66, 162, 209, 131, 60, 106, 152, 125, 34, 60, 114, 202, 249, 133, 197, 255, 63, 118, 103, 34, 225, 229, 251, 143, 254, 249, 108, 98, 230, 154, 28, 154, 149, 96, 73, 130, 15, 37, 248, 68, 130, 91, 18, 220, 150, 96, 77, 130, 47, 36, 136, 159, 150, 232, 30, 161, 109, 66, 25, 66, 89, 66, 121, 66, 22, 161, 50, 161, 42, 161, 3, 66, 135, 132, 56, 161, 6, 161, 38, 161, 22, 161, 35, 66, 241, 0, 197, 231, 160, 191, 204, 237, 192, 116, 239, 147, 239, 62, 159, 126, 106, 102, 2, 80, 150, 208, 242, 253, 167, 102, 54, 240, 109, 6, 127, 45, 51, 31, 88, 19, 195, 127, 154, 86, 160, 241, 229, 224, 195, 197, 198, 223, 102, 153, 108, 85, 199, 227, 95, 243, 32, 112, 83, 12, 55, 205, 67, 90, 131, 59, 30, 191, 153, 13, 178, 53, 9, 181, 8, 29, 17, 138, 63, 67, 241, 17, 218, 38, 148, 33, 148, 37, 148, 39, 100, 17, 42, 19, 170, 18, 58, 32, 116, 72, 136, 19, 106, 16, 106, 18, 106, 17, 58, 34, 20, 239, 162, 248, 8, 109, 19, 202, 16, 202, 18, 202, 19, 178, 8, 149, 9, 85, 9, 29, 16, 58, 36, 196, 9, 53, 8, 53, 9, 181, 186, 98, 226, 247, 236, 204, 17, 217, 226, 221, 20, 31, 161, 109, 66, 25, 66, 89, 66, 121, 66, 22, 161, 50, 161, 42, 161, 3, 66, 135, 132, 56, 161, 6, 161, 102, 183, 212, 70, 171, 251, 49, 74, 227, 209, 175, 230, 81, 183, 173, 166, 166, 25, 63, 35, 142, 94, 232, 119, 243, 222, 25, 138, 143, 80, 230, 12, 136, 5, 20, 243, 196, 204, 146, 45, 79, 200, 34, 84, 38, 84, 37, 116, 177, 239, 63, 208, 52, 19, 36, 142, 17, 0, 0
}).DefaultView;
                #endregion
            // Zeroes the value columns of the first row so the edit grid starts with numeric
            // defaults.
            initDtEdit();
            // The chained assignment sets rg_NeedRef to 0 first and then gives that same value to
            // rg_birdType_copy_bank, so both select their single item.
            rg_birdType_copy_bank.SelectedIndex = rg_NeedRef.SelectedIndex = 0;
            // Subscribed once here, so every completion of Anim, however it is started, advances
            // GridState.
            Anim.Completed += Anim_Completed;

        }

        /// <summary>
        /// Sets every field of the first row from index 3 onward to 0, inside one BeginEdit/EndEdit
        /// pair so the changes are committed as a single edit. It throws if the table has no rows,
        /// because Items[0] is read without a check.
        /// </summary>
        void initDtEdit()
        {
            ((DataRowView)dtg_edit.Items[0]).BeginEdit();
            // Indices 0 to 2 keep their values. After the column reversal in
            // dtg_edit_AutoGeneratedColumns these become the last three grid columns, which that
            // handler makes read-only or hidden.
            for (int i = 3; i < ((DataRowView)dtg_edit.Items[0]).Row.ItemArray.Length; i++)
            {
                ((DataRowView)dtg_edit.Items[0])[i] = 0;
            }
            ((DataRowView)dtg_edit.Items[0]).EndEdit();
        }

        #region Animations
        /// <summary>
        /// 5,000,000 ticks of 100 ns each give 0.5 s. A DecelerationRatio of 1 makes the whole run
        /// slow down toward its end value.
        /// </summary>
        GridLengthAnimation Anim = new GridLengthAnimation { Duration = new Duration(new TimeSpan(5000000)), DecelerationRatio = 1 };
        /// <summary>
        /// Tracks the animated grid part: Inside at start, Closing while it shrinks, Outside after
        /// any other completed run.
        /// </summary>
        private States GridState = States.Inside;
        bool once = true;

        /// <summary>
        /// Closing becomes Inside when an animation ends; every other state becomes Outside. For
        /// example, a run started from Inside ends as Outside.
        /// </summary>
        async void Anim_Completed(object sender, EventArgs e)
        {

            if (GridState == States.Closing)
                GridState = States.Inside;
            else
                GridState = States.Outside;

            // Cleared on the first completion and never set back to true in this class, so it
            // marks whether any animation has finished yet.
            if (once)
                once = false;
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs after all columns of dtg_edit are generated. It turns cell text on its side,
        /// reverses the columns, moves the vertical scroll bar, turns the whole grid 180 degrees
        /// and sets read-only and hidden flags by position.
        /// </summary>
        private void dtg_edit_AutoGeneratedColumns(object sender, EventArgs e)
        {
            //---------------------------------------header rotation
            TransformGroup myTransformGroup = new TransformGroup();
            // One TransformGroup with a 90-degree turn is shared by every style built below, so
            // all text columns rotate the same way.
            myTransformGroup.Children.Add(new RotateTransform(90));
            foreach (DataGridColumn col in dtg_edit.Columns)
            {
                // Columns that are not DataGridTextColumn keep their styles as they are.
                if (col is DataGridTextColumn)
                {
                    DataGridTextColumn textColumn = col as DataGridTextColumn;
                    // The new style carries only the old style's TargetType and BasedOn; setters
                    // of the old style are not copied, so the three setters below are all it adds.
                    Style defaultStyle = new Style(textColumn.ElementStyle.TargetType, textColumn.ElementStyle.BasedOn);
                    defaultStyle.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 2)));
                    defaultStyle.Setters.Add(new Setter(FrameworkElement.LayoutTransformProperty, myTransformGroup));
                    defaultStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    // The editing TextBox gets the same rotation, margin and alignment, so text
                    // keeps its orientation when a cell enters edit mode.
                    Style EditStyle = new Style(textColumn.EditingElementStyle.TargetType, textColumn.EditingElementStyle.BasedOn);
                    EditStyle.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 2)));
                    EditStyle.Setters.Add(new Setter(FrameworkElement.LayoutTransformProperty, myTransformGroup));
                    EditStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center));
                    textColumn.ElementStyle = defaultStyle;
                    textColumn.EditingElementStyle = EditStyle;
                }
            }
            //end header rotation-------------

            //------------------------reorder columns
            List<DataGridColumn> dcList = new List<DataGridColumn>();

            // The columns are copied out before Clear, because the collection cannot be changed
            // while it is being enumerated and Clear would lose them.
            foreach (DataGridColumn dc in dtg_edit.Columns)
            {
                dcList.Add(dc);
            }
            dtg_edit.Columns.Clear();

            // Generated order A, B, C is re-added as C, B, A, so the first generated column ends
            // up at the last index.
            dcList.Reverse();

            foreach (DataGridColumn dc in dcList)
            {
                dtg_edit.Columns.Add(dc);
            }
            //------------------end reorder columns

            //ScrollBarTopMost
            var scroll = dtg_edit.GetVisualChild<ScrollViewer>();
            // ApplyTemplate builds the template tree so FindName can locate
            // PART_VerticalScrollBar; it is then moved within its parent Grid.
            scroll.ApplyTemplate();
            var aaa = (scroll.Template.FindName("PART_VerticalScrollBar", scroll) as ScrollBar);
            var grid = aaa.Parent as Grid;
            foreach (var child in grid.Children)
            {
                // Any element in column 0, row 1 of the scroll bar's parent Grid moves to column 1
                // with span 1, clearing the cell that the scroll bar takes next.
                if (Grid.GetColumn((UIElement)child) == 0 && Grid.GetRow((UIElement)child) == 1)
                {
                    Grid.SetColumn((UIElement)child, 1);
                    Grid.SetColumnSpan((UIElement)child, 1);
                }
            }
            // The vertical scroll bar is placed in the cell just cleared, column 0 of row 1.
            Grid.SetColumn((UIElement)(aaa), 0);
            Grid.SetRow((UIElement)(aaa), 1);

            ((Border)VisualTreeHelper.GetChild(dtg_edit, 0)).RenderTransformOrigin = new Point(0.5, 0.5);
            ((Border)VisualTreeHelper.GetChild(dtg_edit, 0)).RenderTransform = new RotateTransform(180);
            // The 180-degree turn of the grid's root Border draws its bottom at the top and its
            // right edge at the left; both scroll bars are forced visible.
            scroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Registered as a preview handler so it receives the wheel event before the
            // ScrollViewer does.
            dtg_edit.AddHandler(PreviewMouseWheelEvent, new RoutedEventHandler(DataGridMouseWheelHorizontal));
            // By position after the reversal: with 10 generated columns, Count-3 = 7 holds the
            // third generated column (made read-only) and indices 9 and 8 hold the first two
            // (hidden). These are the three fields initDtEdit leaves unzeroed.
            dtg_edit.Columns[dtg_edit.Columns.Count - 3].IsReadOnly = true;
            // Scrolls to the right end of the content, which the 180-degree turn draws at the left
            // edge.
            scroll.ScrollToRightEnd();
            dtg_edit.Columns[dtg_edit.Columns.Count - 1].Visibility = Visibility.Hidden;
            dtg_edit.Columns[dtg_edit.Columns.Count - 2].Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Turns wheel motion over dtg_edit into horizontal scrolling by shifting the horizontal
        /// offset by the wheel delta.
        /// </summary>
        private void DataGridMouseWheelHorizontal(object sender, RoutedEventArgs e)
        {
            try
            {
                var eventArg = (MouseWheelEventArgs)e;
                var scroll = dtg_edit.GetVisualChild<ScrollViewer>();
                double delta = eventArg.Delta;
                double horizontalOffset = scroll.HorizontalOffset;
                // A delta of +120 from an offset of 300 scrolls to 420; a delta of -120 scrolls
                // back to 180.
                scroll.ScrollToHorizontalOffset(horizontalOffset + delta);
                // Marking the event handled stops the ScrollViewer from also scrolling vertically
                // for the same wheel step.
                e.Handled = true;
            }
            catch { }
        }

        private void dtg_needs_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Only columns whose header contains this text stay visible; every other generated
            // column is hidden.
            if (e.Column.Header.ToString().Contains("لیست نیاز های غذایی"))
                e.Column.Visibility = Visibility.Visible;
            else
                e.Column.Visibility = Visibility.Hidden;
        }

        private void Border_SizeChanged_dtg_needs(object sender, SizeChangedEventArgs e)
        {
            // Stores the border's width in the shared minwidth, which is also used for the column
            // width below.
            minwidth = ((Border)sender).ActualWidth;

            Res_opacity_needs.Width = minwidth;
            Res_opacity_needs.Height = minwidth;

            // Every column is at least as wide as the border, so each column fills the visible
            // width.
            dtg_needs.MinColumnWidth = minwidth;
            // Each size change deserializes a new table and rebinds the grid. Columns are
            // generated again, so dtg_needs_AutoGeneratingColumn runs again, and any selection or
            // edits in the old view are dropped.
            dtg_needs.ItemsSource =
                 #region Deserialization
 Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 141, 87, 77, 76, 27, 71, 20, 78, 92, 112, 9, 208, 196, 16, 218, 84, 37, 63, 139, 80, 37, 83, 68, 3, 54, 165, 52, 13, 90, 40, 4, 18, 245, 71, 173, 170, 30, 42, 161, 74, 145, 42, 81, 20, 17, 149, 99, 123, 219, 20, 108, 23, 89, 138, 124, 171, 123, 51, 149, 32, 182, 146, 184, 139, 169, 84, 231, 128, 100, 170, 30, 92, 245, 80, 159, 50, 99, 159, 124, 232, 193, 57, 213, 149, 90, 137, 91, 223, 155, 221, 121, 59, 235, 93, 83, 44, 129, 190, 125, 51, 239, 123, 63, 243, 205, 204, 110, 207, 249, 238, 192, 234, 231, 161, 142, 129, 243, 221, 29, 107, 183, 87, 239, 10, 52, 204, 55, 106, 73, 86, 96, 57, 141, 199, 0, 236, 178, 61, 141, 199, 217, 110, 45, 169, 177, 39, 236, 71, 4, 181, 100, 232, 52, 76, 60, 199, 10, 60, 166, 241, 3, 102, 242, 24, 203, 243, 120, 232, 12, 24, 123, 120, 140, 39, 88, 81, 195, 49, 49, 171, 207, 54, 40, 243, 208, 124, 153, 111, 50, 147, 61, 226, 27, 60, 174, 177, 135, 16, 199, 4, 128, 83, 49, 182, 29, 224, 109, 182, 11, 30, 102, 245, 59, 136, 205, 239, 65, 38, 15, 248, 134, 6, 126, 57, 1, 19, 86, 158, 124, 83, 11, 87, 179, 181, 36, 48, 37, 170, 89, 240, 216, 96, 102, 45, 57, 34, 146, 89, 58, 33, 1, 251, 25, 38, 198, 209, 207, 225, 210, 90, 201, 46, 138, 10, 18, 224, 188, 3, 51, 98, 26, 123, 12, 227, 155, 48, 13, 56, 95, 21, 51, 122, 193, 111, 139, 237, 241, 45, 24, 181, 44, 33, 12, 6, 207, 9, 168, 204, 177, 158, 133, 160, 91, 216, 97, 197, 118, 6, 168, 70, 161, 107, 210, 17, 194, 152, 108, 7, 29, 69, 48, 233, 184, 141, 213, 184, 200, 6, 32, 11, 12, 154, 192, 164, 145, 152, 70, 122, 125, 44, 9, 172, 73, 177, 244, 243, 184, 76, 5, 150, 70, 101, 133, 248, 240, 124, 0, 35, 9, 110, 96, 31, 101, 102, 213, 60, 116, 5, 99, 170, 204, 221, 192, 97, 170, 229, 84, 243, 106, 57, 23, 184, 33, 146, 222, 208, 216, 182, 240, 86, 43, 8, 137, 232, 216, 218, 61, 87, 67, 12, 100, 200, 57, 165, 91, 142, 74, 59, 46, 193, 50, 130, 86, 88, 30, 88, 33, 155, 3, 120, 52, 225, 47, 87, 75, 86, 179, 84, 135, 50, 130, 58, 32, 231, 65, 114, 198, 130, 196, 186, 194, 114, 42, 174, 87, 120, 28, 135, 49, 49, 144, 66, 1, 37, 36, 4, 128, 170, 113, 86, 196, 199, 118, 201, 235, 136, 66, 219, 83, 166, 244, 187, 99, 170, 173, 128, 180, 96, 217, 81, 118, 138, 138, 28, 93, 125, 124, 107, 65, 150, 214, 162, 45, 103, 164, 223, 165, 47, 199, 254, 130, 212, 152, 66, 210, 162, 51, 149, 68, 213, 154, 99, 127, 217, 71, 111, 206, 104, 168, 141, 213, 209, 157, 99, 125, 201, 163, 61, 53, 138, 87, 127, 74, 214, 45, 26, 116, 70, 206, 146, 14, 149, 178, 165, 22, 29, 211, 160, 191, 30, 93, 125, 113, 105, 82, 109, 162, 173, 75, 87, 171, 20, 109, 58, 246, 161, 227, 244, 169, 214, 234, 213, 168, 51, 122, 165, 189, 78, 157, 73, 195, 199, 107, 85, 73, 181, 141, 125, 232, 56, 205, 42, 75, 230, 209, 173, 91, 74, 170, 118, 157, 145, 190, 42, 28, 194, 112, 224, 110, 201, 51, 83, 158, 36, 112, 116, 226, 250, 91, 25, 145, 172, 13, 232, 134, 97, 231, 120, 32, 42, 183, 105, 156, 78, 8, 62, 219, 60, 6, 251, 224, 33, 223, 180, 110, 157, 150, 25, 246, 197, 53, 63, 53, 58, 63, 61, 58, 63, 49, 110, 187, 188, 222, 58, 111, 34, 114, 109, 92, 11, 107, 162, 54, 83, 244, 150, 102, 140, 216, 62, 147, 30, 159, 73, 203, 103, 19, 47, 47, 235, 198, 60, 169, 231, 148, 229, 121, 32, 54, 5, 250, 159, 216, 115, 90, 120, 162, 25, 239, 33, 148, 140, 191, 231, 162, 79, 204, 9, 45, 140, 221, 175, 230, 217, 174, 246, 166, 54, 230, 138, 143, 237, 198, 123, 205, 143, 107, 198, 39, 11, 149, 235, 45, 224, 130, 7, 31, 134, 246, 133, 68, 198, 173, 66, 182, 197, 142, 216, 199, 33, 255, 224, 211, 62, 158, 19, 162, 5, 56, 95, 236, 79, 124, 191, 104, 147, 186, 103, 161, 35, 214, 66, 131, 24, 227, 184, 93, 253, 124, 174, 251, 248, 120, 203, 21, 103, 67, 193, 159, 193, 35, 67, 44, 145, 61, 128, 255, 69, 237, 250, 68, 196, 158, 117, 211, 167, 173, 81, 37, 206, 20, 196, 65, 0, 242, 222, 213, 172, 13, 43, 14, 93, 119, 218, 50, 230, 130, 79, 159, 38, 91, 216, 212, 110, 91, 39, 190, 95, 246, 255, 151, 87, 84, 48, 65, 34, 198, 73, 242, 154, 245, 97, 139, 136, 245, 83, 18, 115, 88, 90, 22, 82, 178, 44, 249, 176, 76, 182, 230, 228, 218, 20, 62, 21, 74, 178, 247, 125, 90, 245, 134, 135, 76, 202, 11, 204, 7, 240, 18, 153, 19, 151, 68, 2, 95, 126, 79, 68, 25, 241, 82, 230, 241, 108, 69, 213, 184, 41, 219, 148, 236, 71, 57, 213, 142, 18, 179, 140, 131, 121, 239, 88, 74, 239, 46, 20, 71, 24, 118, 31, 206, 245, 152, 72, 205, 244, 245, 28, 134, 116, 11, 160, 224, 28, 173, 219, 148, 134, 130, 166, 199, 168, 122, 166, 107, 239, 205, 143, 125, 248, 201, 226, 156, 118, 119, 44, 106, 157, 220, 168, 97, 124, 245, 199, 11, 96, 159, 222, 176, 250, 224, 152, 223, 2, 26, 211, 125, 47, 156, 133, 96, 251, 214, 106, 130, 135, 101, 235, 226, 247, 240, 227, 129, 110, 121, 152, 143, 247, 20, 222, 29, 182, 173, 243, 131, 133, 69, 9, 231, 8, 246, 90, 119, 12, 200, 75, 178, 227, 155, 106, 94, 121, 198, 55, 184, 156, 85, 47, 217, 186, 132, 151, 100, 238, 182, 110, 36, 122, 62, 71, 207, 252, 27, 186, 182, 46, 59, 70, 249, 161, 1, 215, 169, 72, 144, 222, 130, 251, 113, 173, 236, 171, 55, 188, 182, 114, 245, 206, 138, 245, 101, 209, 179, 118, 99, 125, 249, 206, 138, 182, 48, 63, 247, 142, 48, 188, 200, 138, 236, 39, 113, 198, 196, 113, 41, 114, 226, 203, 196, 126, 89, 176, 142, 60, 141, 61, 194, 75, 15, 63, 88, 222, 93, 191, 186, 246, 89, 116, 196, 110, 194, 226, 13, 49, 113, 176, 235, 112, 56, 116, 56, 252, 202, 5, 177, 227, 11, 90, 116, 124, 90, 28, 39, 224, 189, 143, 183, 205, 208, 41, 251, 247, 90, 208, 122, 203, 137, 244, 137, 15, 178, 39, 202, 156, 107, 167, 230, 228, 172, 91, 226, 255, 31, 59, 179, 31, 141, 44, 223, 63, 252, 231, 139, 201, 217, 79, 229, 208, 109, 9, 86, 37, 88, 151, 224, 43, 9, 140, 211, 18, 125, 75, 40, 69, 40, 77, 40, 67, 40, 75, 200, 36, 84, 36, 84, 34, 84, 38, 84, 33, 196, 9, 213, 9, 53, 8, 53, 9, 29, 17, 50, 2, 148, 31, 161, 20, 161, 52, 161, 12, 161, 172, 141, 254, 210, 205, 192, 76, 247, 211, 31, 190, 156, 121, 166, 23, 3, 208, 154, 240, 242, 253, 103, 122, 41, 240, 125, 26, 127, 77, 189, 28, 88, 23, 195, 127, 234, 149, 64, 253, 235, 129, 199, 75, 245, 191, 117, 78, 182, 186, 237, 241, 175, 222, 8, 220, 20, 195, 13, 189, 73, 49, 142, 108, 143, 223, 116, 227, 57, 202, 143, 80, 138, 80, 154, 80, 134, 80, 150, 144, 73, 168, 72, 168, 68, 168, 76, 168, 66, 136, 19, 170, 19, 106, 16, 106, 18, 58, 34, 100, 116, 80, 126, 132, 82, 132, 210, 132, 50, 132, 178, 132, 76, 66, 69, 66, 37, 66, 101, 66, 21, 66, 156, 80, 157, 80, 131, 80, 147, 208, 17, 33, 163, 147, 242, 35, 148, 234, 140, 138, 223, 243, 179, 105, 178, 101, 8, 101, 9, 153, 132, 138, 132, 74, 132, 202, 132, 42, 132, 56, 161, 58, 161, 6, 161, 38, 161, 35, 66, 70, 144, 242, 11, 74, 109, 164, 130, 191, 160, 52, 14, 127, 213, 211, 65, 75, 77, 13, 61, 19, 20, 219, 47, 252, 187, 158, 37, 15, 147, 80, 49, 8, 98, 1, 197, 60, 213, 75, 100, 43, 19, 170, 16, 226, 132, 234, 132, 46, 246, 254, 7, 221, 193, 18, 122, 12, 18, 0, 0
}).DefaultView;
                #endregion
        }
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The grid gets focus before a row is selected.
            if (!dtg_needs.IsFocused)
                dtg_needs.Focus();
            // Goes two visual levels up from the clicked border, then finds a DataGridRow under
            // that ancestor and selects it.
            var obj = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent((Border)sender));
            obj.GetVisualChild<DataGridRow>().IsSelected = true;
        }
        private void Border_SizeChanged_edit(object sender, SizeChangedEventArgs e)
        {
            // The overlay takes the border's exact width and height, unlike the needs overlay,
            // which is square.
            Edit_opacity.Width = ((Border)sender).ActualWidth;
            Edit_opacity.Height = ((Border)sender).ActualHeight;
        }

        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var btn = (UIElement)sender;

            // Passes the new IsEnabled value to UI.StylishIsEnabled, so the styling follows each
            // enable or disable of the element.
            if (btn.IsEnabled)
                UI.StylishIsEnabled(btn, true);
            else
                UI.StylishIsEnabled(btn, false);
        }
        void setEnable(bool state)
        {
            // The chained assignment gives every listed control the same state; for the txt_
            // controls the inner textbox is switched, not the wrapper control.
            rg_searchType.IsEnabled =
                btn_open_Copy.IsEnabled =
                btn_clear.IsEnabled =
                btn_edit.IsEnabled =
                btn_insert.IsEnabled =
                rg_Type.IsEnabled =
                rg_weekDay.IsEnabled =
                txt_sooyeName.textbox.IsEnabled =
                txt_jire.textbox.IsEnabled =
                txt_age.textbox.IsEnabled =
                txt_search.textbox.IsEnabled = state;
        }
        #endregion

        private void Border_SizeChanged_desirable(object sender, SizeChangedEventArgs e)
        {
            // Overwrites the shared minwidth with this border's width.
            minwidth = ((Border)sender).ActualWidth;

            Res_opacity_desirable.Width =
            Res_opacity_desirable.Height =
            dtg_desirable.Width = minwidth;

            // A border 300 wide gives both overlay dimensions and the grid width 300, and a
            // maximum column width of 150.
            dtg_desirable.MaxColumnWidth = minwidth / 2;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Hands a fixed web address to Process.Start to open it.
            Process.Start("https://www.poultry-needs.example/%D8%AF%D8%A7%D9%86%D9%84%D9%88%D8%AF-%D9%86%DB%8C%D8%A7%D8%B2%D9%87%D8%A7%DB%8C-%D8%BA%D8%B0%D8%A7%DB%8C%DB%8C-%D8%B7%DB%8C%D9%88%D8%B1");
        }
    }
}
