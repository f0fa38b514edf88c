/*
 * Shows a DataTable as a read-only grid built from WPF elements: a header Grid of column titles
 * with splitters, and a body Grid whose columns follow the header widths and whose rows hold one
 * bordered text cell per visible column. Rows are handled in groups of GroupRows table rows, and
 * each group gets one background border in alternating colors, kept in borderback. The leading
 * MergeRows columns show a single cell spanning the whole group. The ItemsSource setter clears any
 * earlier visuals and calls fill, which builds everything and subscribes to the table's row
 * events; those handlers count added or deleted rows and call Add or Remove once a whole group is
 * complete. Selection is stored as a body row index and shown by recoloring that group's
 * background border.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Collections.Generic;

namespace PelriBex.Presentation.Controls {
	
	public partial class ReadOnlyDataGrid : UserControl, IDisposable {
		
		/// <summary>
		/// Detaches from the table's events, drops the visuals and the scroll bar link, then
		/// disposes the assigned DataTable itself, so the caller must not use that table
		/// afterwards.
		/// </summary>
		public void Dispose () {
			
			if (itemsSource != null) {
				itemsSource.RowDeleting -= ItemsSource_RowDeleting;
				itemsSource.RowDeleted -= ItemsSource_RowDeleted;
				itemsSource.RowChanged -= ItemsSource_RowChanged;
			}

			borderback.Clear ();
			borderback = null;
			
			itemsCont.Children.Clear ();
			head.Children.Clear ();

			boundscrl.BoundScrollViewer = null;

			itemsSource?.Dispose ();
			itemsSource = null;
		}
		
		/// <summary>
		/// Number of table rows given a body row; fill and Add raise it by one per row and Remove
		/// lowers it by GroupRows.
		/// </summary>
		private int count;
		
		public int RowCount
		{
			get
			{
				return count;
			}
			
		}
		
		/// <summary>
		/// Rows deleted or added since the last complete group; each goes back to zero once it
		/// reaches GroupRows and the matching Remove or Add has run.
		/// </summary>
		private int deleteCount = 0;
		private int addCount = 0;
		/// <summary>
		/// Number of leading table columns left out of both header and body; every cell reads table
		/// column j + hiddenColumnCount.
		/// </summary>
		private int hiddenColumnCount;
		private System.Data.DataTable itemsSource;
		/// <summary>
		/// One background border per row group, in group order, so group k's border is at index k
		/// and starts at body row k * GroupRows.
		/// </summary>
		private List<Border> borderback = new List<Border>();
		private int columnCount;
		/// <summary>
		/// Body row of the clicked or set cell, or -1; it need not be the first row of its group,
		/// so readers divide by groupRows to find the border.
		/// </summary>
		private int selectedIndex = -1;
		private ushort mergeRows;
		
        public int HiddenColumnCount
        {
            set
            {
                hiddenColumnCount = value;
            }
            get
            {
                return hiddenColumnCount;
            }
        }
        public SolidColorBrush AlternateRowBrush { get; set; } = Brushes.White;
        public SolidColorBrush RowBrush { get; set;} = Brushes.White;
        /// <summary>
        /// Background given to the selected group's border.
        /// </summary>
        private SolidColorBrush br = new SolidColorBrush(Color.FromArgb(255, 51, 153, 255));
		
		public ReadOnlyDataGrid () {
			this.InitializeComponent ();

            var bnd = new Binding
            {
                Source = contscrl
            };
            
            // Binds the scroll bar's BoundScrollViewer property to the body scroll viewer
            // contscrl; Dispose sets it back to null.
            boundscrl.SetBinding (BindableScrollBar.BoundScrollViewerProperty, bnd);

        }
		
		
		
		public System.Data.DataTable ItemsSource
		{
			get
			{
				return itemsSource;
			}
			set
			{
				// A table set before is let go, and its visuals cleared, so fill starts afresh.
				if (itemsSource != null) {
					itemsSource.RowDeleting -= ItemsSource_RowDeleting;
					itemsSource.RowDeleted -= ItemsSource_RowDeleted;
					itemsSource.RowChanged -= ItemsSource_RowChanged;
					// Clearing the selection first restores the old group's background, so it has
					// to happen while borderback still holds the old borders.
					SelectedIndex = -1;
					borderback.Clear ();
					itemsCont.Children.Clear ();
					itemsCont.RowDefinitions.Clear ();
					itemsCont.ColumnDefinitions.Clear ();
					head.Children.Clear ();
					head.ColumnDefinitions.Clear ();
					// Counters restart so a partly added or deleted group from the old table does
					// not carry over into the new one.
					count = addCount = deleteCount = 0;
				}
				itemsSource = value;
				fill ();
            }
		}
		
		
		public int NumberRowStart { get; set; }
		
		/// <summary>
		/// Removes the visuals of the selected group and does nothing with no selection. For
		/// GroupRows 2 and selectedIndex 5, p is 4, so the cells on rows 4 and 5 go and every later
		/// cell moves up two rows.
		/// </summary>
		public void Remove () {
			
			if (selectedIndex == -1) {
				return;
			}
			
			int p = selectedIndex - (selectedIndex % groupRows);
			List<UIElement> toremove = new List<UIElement> ();
			foreach (UIElement uie in itemsCont.Children) {
				
				// Only elements with a column span of at most one are taken, as the cells built by
				// fill and Add are; a merged cell starts at row p and so falls in the range.
				if (Grid.GetColumnSpan (uie) <= 1 && Grid.GetRow (uie) >= p && Grid.GetRow (uie) < p + groupRows) {
					toremove.Add (uie);
				}
			}
			
			foreach (UIElement uie in toremove) {
				itemsCont.Children.Remove (uie);
			}

			foreach (UIElement uie in itemsCont.Children) {
				if (Grid.GetColumnSpan (uie) <= 1 && Grid.GetRow (uie) > p) {
					Grid.SetRow (uie, Grid.GetRow (uie) - groupRows);
				}
			}
			
			count -= groupRows;

			// Backgrounds are tied to row positions rather than data, so dropping the last border
			// and the last GroupRows row definitions keeps the alternating pattern for the rows
			// that moved up.
			itemsCont.Children.Remove (borderback [borderback.Count - 1]);
			borderback.RemoveAt (borderback.Count - 1);
			
			itemsCont.RowDefinitions.RemoveRange (itemsCont.RowDefinitions.Count - groupRows, groupRows);
			// The setter puts back the normal background of the highlighted group when its border
			// still exists, or just clears the selection if that border was the one removed.
			SelectedIndex = -1;
			if (RowRemoved != null) {
				RowRemoved (this, new EventArgs ());
			}

            // SelectionChanged is raised here because the setter raises nothing when clearing to
            // -1.
            SelectionChanged?.Invoke(this, new EventArgs());
        }
		
		
		/// <summary>
		/// Builds one header column per visible table column, skipping the first hiddenColumnCount.
		/// Each title is padded with three spaces on each side and its width comes from its length,
		/// so "Name" becomes 10 characters, 70 pixels wide with a 60 pixel minimum.
		/// </summary>
		private void fillHead () {
			var linearGradientBrush = new LinearGradientBrush () {
				StartPoint = new Point (0.5, 0),
				EndPoint = new Point (0.5, 1)
			};
			linearGradientBrush.GradientStops.Add (new GradientStop (Colors.Transparent, 0));
			linearGradientBrush.GradientStops.Add (new GradientStop (Color.FromArgb (255, 244, 245, 247), 1));
			// fill and Add use columnCount as the number of body columns, so this must run before
			// them.
			columnCount = itemsSource.Columns.Count - hiddenColumnCount;
			for (int i = 0; i < columnCount; i++) {
				var tb = new TextBlock {
					Effect = new System.Windows.Media.Effects.DropShadowEffect (),
					TextAlignment = TextAlignment.Center,
					MinWidth = 1,
					FontSize = 15,
					Background = linearGradientBrush, 
					Text = "   " + itemsSource.Columns [i + hiddenColumnCount].ColumnName + "   "
				};
				var col = new ColumnDefinition () {
					Width = new GridLength (tb.Text.Length * 7, GridUnitType.Pixel),
					MinWidth = tb.Text.Length * 6
				};
				
				
				head.ColumnDefinitions.Add (col);
				
				var gridsplitter = new GridSplitter () {
					ShowsPreview = true,
					Width = 2,
					Background = Brushes.Beige
				};
				
				// Each header column holds its title and a GridSplitter for resizing it; the body
				// follows through the width bindings made in fill.
				head.Children.Add (tb);

				Grid.SetColumn (tb, i);
				
				head.Children.Add (gridsplitter);
				
				Grid.SetColumn (gridsplitter, i);
			}
		}

        public event EventHandler SelectionChanged;
        public event EventHandler RowRemoved;


        

        public event EventHandler RowAdded;
		
		public int SelectedIndex
		{
			get
			{
				// The getter returns the first body row of the selected group, so 5 becomes 4 when
				// GroupRows is 2.
				if (selectedIndex == -1) {
					return -1;
				}
				return selectedIndex - (selectedIndex % groupRows);
				
			}
			
			set
			{

				// If there are no backgrounds yet, or the stored selection points past the last
				// group, the selection is cleared and the given value is not applied.
				if (borderback.Count == 0 || borderback.Count <= selectedIndex / groupRows)
                {
					selectedIndex = -1;
					return;
				}
				
				// With nothing selected there is no old background to restore.
				if (selectedIndex != -1) {
					// Even group indexes use RowBrush and odd ones AlternateRowBrush, the same
					// pattern fill applies.
					if (((selectedIndex / groupRows)  % 2) == 0) {
						borderback [selectedIndex / groupRows].Background = RowBrush;
					}
					else {
						borderback [selectedIndex / groupRows].Background = AlternateRowBrush;
					}
				}
				

				if (value == -1) {
					selectedIndex = -1;
					return;
				}
				
				selectedIndex = value;
				

                // SelectionChanged is raised before the new highlight is painted, and not at all
                // when clearing.
                SelectionChanged?.Invoke (this, new EventArgs ());
				
				borderback [selectedIndex / groupRows].Background = br;
				
			}
		}
		
		/// <summary>
		/// Builds visuals for the last GroupRows table rows and runs once a full group has been
		/// added; the new group starts at body row Rows.Count - GroupRows.
		/// </summary>
		private void Add()
        {

            var bord = new Border
            {
                CornerRadius = new CornerRadius(10)
            };

            // Matches fill's color choice for a group start: with GroupRows 2 and six rows the
            // start is 4, and 4 % 4 is 0, so RowBrush.
            if ((itemsSource.Rows.Count - groupRows) % (groupRows*2) < groupRows)
            {
                bord.Background = RowBrush;
            }
            else
            {
                bord.Background = AlternateRowBrush;
            }

            Grid.SetColumnSpan (bord, itemsCont.ColumnDefinitions.Count);
            Grid.SetRowSpan (bord, groupRows);
            Grid.SetRow (bord, itemsSource.Rows.Count - groupRows);
            borderback.Add (bord);
            // The background is added before the group's cells, so the cells added after it draw
            // over it.
            itemsCont.Children.Add (bord);


            for (int i = itemsSource.Rows.Count - groupRows; i < itemsSource.Rows.Count; i++)
			{
				count++;
				
				var row = new RowDefinition () {
					Height = new GridLength (27)
				};
				itemsCont.RowDefinitions.Add (row);
				
				
				for (int j = 0; j < columnCount; j++) {
					// In the leading MergeRows columns only the group's first row gets a cell,
					// spanning all GroupRows rows; the other rows leave those columns empty.
					if (j < mergeRows) {
						
						if (i % groupRows == 0) {
							var tb = new OutlinedTextBlock {
								TextAlignment = TextAlignment.Center,
								FontSize = 15,
								Text = itemsSource.Rows [i] [j + hiddenColumnCount].ToString (),
								Height = 30
							};
							
							
							var s = new Border {
								BorderThickness = new Thickness (1),
								CornerRadius = new CornerRadius (5),
								BorderBrush = Brushes.Black
							};
							s.MouseLeftButtonDown += Bord_MouseLeftButtonDown;

							Grid.SetColumn (s, j);
							Grid.SetRow (s, i);
							Grid.SetRowSpan (s, groupRows);
							itemsCont.Children.Add (s);
							tb.VerticalAlignment = VerticalAlignment.Center;
							s.Background = Brushes.Transparent;
							s.Child = tb;
						}
						
					}
					else {
						
						
						var s = new Border {
							BorderThickness = new Thickness (1),
							CornerRadius = new CornerRadius (5),
							BorderBrush = Brushes.Black
						};
						s.MouseLeftButtonDown += Bord_MouseLeftButtonDown;
						Grid.SetColumn (s, j);
						Grid.SetRow (s, i);
						itemsCont.Children.Add (s);
						s.Background = Brushes.Transparent;
						
						
						
						var tb1 = new OutlinedTextBlock {
							TextAlignment = TextAlignment.Center,
							FontSize = 15,
							Height = 30,
							Text = itemsSource.Rows [i] [j + hiddenColumnCount].ToString ()
						};
						s.Child = tb1;
					}
				}
			}
			
			// Scrolls the new group into view before RowAdded listeners are told.
			contscrl.ScrollToBottom ();
            RowAdded?.Invoke(this, new EventArgs());
        }
		
		
		/// <summary>
		/// Rewrites the text of cells whose body row lies from RefRow to RefRow + GroupRows - 1,
		/// using current table values. RefRow must be a group's first row for the merged cells to
		/// be included. Cells holding Glyphs get UnicodeString; all others are treated as
		/// OutlinedTextBlock.
		/// </summary>
		public void RefreshData (int RefRow) {

		    foreach (UIElement r in itemsCont.Children)
		    {
		        if (Grid.GetRow (r) >= RefRow && Grid.GetRow (r) < RefRow+groupRows && Grid.GetColumnSpan (r) == 1)
		        {
		            if (((Border)r).Child is Glyphs)
		            {
		                ((Glyphs)((Border)r).Child).UnicodeString = ItemsSource.Rows [Grid.GetRow (r)] [Grid.GetColumn (r) + hiddenColumnCount].ToString ();
		                continue;
		            }
		            
		            ((OutlinedTextBlock)(((Border) r).Child)).Text = ItemsSource.Rows [Grid.GetRow (r)][Grid.GetColumn (r) + hiddenColumnCount].ToString();
		        }
            }
			
		}
		
		/// <summary>
		/// Builds the header, the body columns, one 27-pixel row per table row, the group
		/// backgrounds and then the cells. Only then does it subscribe to table events, so later
		/// edits apply to a finished layout.
		/// </summary>
		private void fill () {
			
			fillHead ();
			for (int i = 0; i < columnCount; i++) {
				// Each body column copies its header column's width one way, so dragging a header
				// splitter resizes the body column under it.
				var bnd = new Binding {
					Source = head.ColumnDefinitions [i],
					Path = new PropertyPath ("Width"),
					Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
				};
				var col1 = new ColumnDefinition ();
				itemsCont.ColumnDefinitions.Add (col1);
				col1.SetBinding (ColumnDefinition.WidthProperty, bnd);
				
				
				
			}

			for (int i = 0; i < itemsSource.Rows.Count; i++)
			{
				count++;
				
				var row = new RowDefinition () {
					Height = new GridLength (27)
				};
				itemsCont.RowDefinitions.Add (row);
				
				
				
				

			}

            // Steps through group starts. With GroupRows 2, rows 0 and 4 give 0 % 4 and 4 % 4,
            // both below 2, so they get RowBrush, while row 2 gets AlternateRowBrush.
            for (int i = 0; i < itemsSource.Rows.Count; i += groupRows)
            {

                var bord = new Border
                {
                    CornerRadius = new CornerRadius(10)
                };


                if (i % (groupRows * 2) < groupRows)
                {
                    bord.Background = RowBrush;
                }
                else
                {
                    bord.Background = AlternateRowBrush;
                }


                Grid.SetColumnSpan (bord, itemsCont.ColumnDefinitions.Count);
                Grid.SetRowSpan (bord, groupRows);
                Grid.SetRow (bord, i);
                borderback.Add (bord);
                itemsCont.Children.Add (bord);
            }

            for (int i = 0; i < itemsSource.Rows.Count; i++)
			{
				for (int j = 0; j < columnCount; j++) {
					if (j < mergeRows) {
						
						if (i % groupRows == 0) {
							var tb = new OutlinedTextBlock {
								TextAlignment = TextAlignment.Center,
								FontSize = 15,
								Text = itemsSource.Rows [i] [j + hiddenColumnCount].ToString (),
								Height = 30
							};
							
							
							var s = new Border {
								BorderThickness = new Thickness (1),
								CornerRadius = new CornerRadius (5),
								BorderBrush = Brushes.Black
							};
							s.MouseLeftButtonDown += Bord_MouseLeftButtonDown;

							Grid.SetColumn (s, j);
							Grid.SetRow (s, i);
							Grid.SetRowSpan (s, groupRows);
							itemsCont.Children.Add (s);
							tb.VerticalAlignment = VerticalAlignment.Center;
							s.Background = Brushes.Transparent;
							s.Child = tb;
						}
					}
					else {

                        var s = new Border
                        {
                            BorderThickness = new Thickness(1),
                            CornerRadius = new CornerRadius(5),
                            BorderBrush = Brushes.Black
                        };
                        s.MouseLeftButtonDown += Bord_MouseLeftButtonDown;
                        Grid.SetColumn(s, j);
                        Grid.SetRow(s, i);
                        itemsCont.Children.Add(s);
                        s.Background = Brushes.Transparent;



                        var tb1 = new OutlinedTextBlock
                        {
                            TextAlignment = TextAlignment.Center,
                            FontSize = 15,
                            Height = 30,
                            Text = itemsSource.Rows [i] [j + hiddenColumnCount].ToString ()
                        };
                        s.Child = tb1;
					}
				}
			}
			// From here on, table edits drive Add, Remove and the selection.
			itemsSource.RowDeleting += ItemsSource_RowDeleting;
			ItemsSource.RowDeleted += ItemsSource_RowDeleted;
			itemsSource.RowChanged += ItemsSource_RowChanged;
        }

        /// <summary>
        /// Selects the group of the first row deleted, while that row is still in the table, so
        /// Remove takes that group off whichever group was selected.
        /// </summary>
        private void ItemsSource_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (deleteCount == 0)
                SelectedIndex = itemsSource.Rows.IndexOf(e.Row);
        }


        /// <summary>
        /// Deletions are counted in RowDeleted, so only additions matter here; each GroupRows added
        /// rows trigger one Add.
        /// </summary>
        private void ItemsSource_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            
            if (e.Action == DataRowAction.Delete)
            {
                return;
            }

            if (e.Action == DataRowAction.Add) {
			    // Adding while a delete group is only partly done throws, since the two counters
			    // would then describe different groups.
			    if (deleteCount != 0) {
			        throw new Exception ("You have to delete as much as rows group count before adding");
			    }

			    addCount++;

			    if (addCount == groupRows) {
			        Add ();
			        addCount = 0;
			    }
			}
        }

        /// <summary>
        /// Counts deleted rows and calls Remove once GroupRows of them have gone; RowDeleting has
        /// already selected the group of the first one. Throws if an add group is only partly done.
        /// </summary>
        private void ItemsSource_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (addCount != 0) {
			    throw new Exception ("You have to add as much as rows group count before deleting");
			}

			deleteCount++;

			if (deleteCount == groupRows) {
			    Remove ();
			    deleteCount = 0;
			}
        }

        /// <summary>
        /// The default of 1 makes each table row its own group; every selection and color
        /// computation divides by it or takes a modulo by it.
        /// </summary>
        private ushort groupRows = 1;
		
		public ushort GroupRows
		{
			get
			{
				return groupRows;
			}
			set
			{
				// The selection is cleared using the old value, because the setter indexes
				// borderback by selectedIndex / groupRows. The new value applies to visuals built
				// afterwards by fill or Add.
				SelectedIndex = -1;
				groupRows = value;
			}
		}
		
		public ushort MergeRows
		{
			get
			{
				return mergeRows;
			}
			set
			{
			
                
				// The new value applies only to cells built afterwards by fill or Add.
				SelectedIndex = -1;
				mergeRows = value;
			}
		}
		
		/// <summary>
		/// Handles a click on any cell. It restores the old group's background, stores the clicked
		/// cell's row (a group's first row for a merged cell), highlights that group and raises
		/// SelectionChanged with the cell as sender rather than the grid.
		/// </summary>
		private void Bord_MouseLeftButtonDown (object sender, MouseButtonEventArgs e)
		{
			if (selectedIndex != -1) {
				// The old group's first row modulo twice GroupRows is zero exactly for even group
				// indexes, matching the setter's test.
				if ((((selectedIndex - (selectedIndex % groupRows)) % (groupRows * 2)) == 0)) {
					borderback [selectedIndex / groupRows].Background = RowBrush;
				}
				else {
					borderback [selectedIndex / groupRows].Background = AlternateRowBrush;
				}
			}
			
			selectedIndex = Grid.GetRow ((UIElement) sender);
			
			borderback [selectedIndex / groupRows].Background = br;
			SelectionChanged?.Invoke (sender, new EventArgs ());
			
			
		}
		
		private void ScrollViewer_ScrollChanged (object sender, ScrollChangedEventArgs e)
		{
			
			// The header follows the body's horizontal scrolling.
			headscrl.ScrollToHorizontalOffset (e.HorizontalOffset);
			
		}
	}
	
}
