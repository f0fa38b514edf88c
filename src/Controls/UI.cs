/*
 * Static helpers for WPF code: fetching a DataGrid cell by row and column, depth-first visual tree
 * searches by type or by type and name, writing a string to the current user's registry, toggling
 * a blur effect and reading the main window's position. shellWindow is read from
 * Application.Current.MainWindow when the class is first used, so by then the main window must be
 * set and be of type Win.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Media.Animation;

namespace PelriBex.Presentation.Controls {
	internal static class UI {

		private static Win shellWindow = (Win)Application.Current.MainWindow;
		/// <summary>
		/// Animates to 1 over 0.2 seconds (2,000,000 ticks of 100 ns each) and decelerates all the
		/// way; Anim_Completed removes itself from the Completed event.
		/// </summary>
		private static DoubleAnimation anim = new DoubleAnimation(1, new TimeSpan (2000000)){DecelerationRatio = 1};
	    public static BitmapCache cache = new BitmapCache();
        /// <summary>
        /// Returns null for a negative column or when any step fails, such as a row out of range.
        /// Scrolling the row into view and updating layout first lets a virtualizing grid create
        /// the row container before it is looked up.
        /// </summary>
        public static DataGridCell getCell (DataGrid datagrid, int row, int column)
        {
            if (column < 0) {
                return null;
            }
            
            try
            {
                datagrid.ScrollIntoView (datagrid.Items [row]);
                datagrid.UpdateLayout ();
                return (DataGridCell) ((DataGridCellsPresenter) GetVisualChild<DataGridCellsPresenter>((DataGridRow) datagrid.ItemContainerGenerator.ContainerFromIndex (row))).ItemContainerGenerator.ContainerFromIndex (column);
            }
            catch (Exception)
            {
            }

            return null;
        }
		/// <summary>
		/// Searches depth-first and checks each child before its subtree, so the first match in
		/// child order wins; a null parent or any exception gives null.
		/// </summary>
		public static T GetVisualChild<T> (this DependencyObject parent) where T : Visual
		{
			try {
				if (parent == null) {
					return default;
				}

				T child = default;
				{
					var loopTo = VisualTreeHelper.GetChildrenCount(parent);

					for (var i = 0; i < loopTo; i++) {
						var v = (Visual)VisualTreeHelper.GetChild(parent, i);
						child = v as T;

						if (child != null) {
							break;
						}
						child = GetVisualChild<T>(v);

						if (child != null) {
							break;
						}
					}
				}

				return child;
			}
			catch
			{
			}
			return default;
		}

		/// <summary>
		/// Opens HKEY_CURRENT_USER\SOFTWARE for writing, creates or opens the SystemAccountCtrl
		/// subkey and stores v there as a string value named msvalacc, replacing any earlier value.
		/// </summary>
		public static void reg (string v)
        {
            var k = Registry.CurrentUser.OpenSubKey ("SOFTWARE", true);
            var sk = k.CreateSubKey ("SystemAccountCtrl");
			sk.SetValue ("msvalacc", v, RegistryValueKind.String);
		}

        /// <summary>
        /// Passing true removes any effect from the element; false sets a new BlurEffect.
        /// </summary>
        public static void StylishIsEnabled (this UIElement Target, bool Hide)
        {
	        if (Hide)
	        {
		        Target.Effect = null;
	        } else {
		        Target.Effect = new BlurEffect ();
	        }
        }


        /// <summary>
        /// A maximized window gives 0; otherwise the window's Top is returned.
        /// </summary>
        public static double GetTop ()
        {
            if (shellWindow.WindowState == WindowState.Maximized)
            {
                return 0;
            }
            return shellWindow.Top;
        }
		public static double GetLeft ()
        {
            if (shellWindow.WindowState == WindowState.Maximized)
            {
				return 0;
			}

		    return shellWindow.Left;
		}


        private static void Anim_Completed (object sender, EventArgs e)
        {
            anim.Completed -= Anim_Completed;
        }

        /// <summary>
        /// With a null or empty name, the first element of type T in depth-first order is returned.
        /// Otherwise an element of type T with a different Name is skipped together with its
        /// subtree, because only elements of other types are searched into.
        /// </summary>
        public static T FindChild<T> (DependencyObject parent, string childName)
        where T : DependencyObject
        {
            if (parent == null) return null;

            T foundChild = null;

            var childrenCount = VisualTreeHelper.GetChildrenCount (parent);
            for (var i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild (parent, i);
                // If the child is not of the request child type child
                if (!(child is T childType))
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child.
                    if (foundChild != null)
                        break;
                    continue;
                }

                // If the child's name is set for search
                if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // if the child's name is of the request name
                    if (frameworkElement == null || frameworkElement.Name != childName)
                        continue;

                }

                // child element found.
                foundChild = (T) child;

                break;
            }

            return foundChild;
        }
	}

}
