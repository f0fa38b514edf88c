/*
 * Lists entries from a table built out of an embedded byte array, showing the Name column and
 * using D# as each row's selected value. The table is rebuilt and rebound in the constructor and
 * again on each change of visibility. Each rebind starts from a fresh view and drops any earlier
 * selection.
 */
using PelriBex.Domain;
using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class ToolSaveDiet : UserControl
    {
        #region - CTOR -
        public ToolSaveDiet()
        {
            InitializeComponent();
            LoadData();
        }
        #endregion
        #region - METHODS -
        void LoadData()
        {
            // Constants.Deserial turns the fixed bytes into a table. Its columns must include Name
            // and D# for the bindings below to work.
            var table = PelriBex.Domain.Constants.Deserial(new byte[] { 31, 139, 8, 0, 0, 0, 0, 0, 4, 0, 1, 50, 0, 205, 255, 11, 19, 10, 4, 78, 97, 109, 101, 16, 1, 20, 19, 10, 2, 68, 35, 16, 4, 20, 27, 10, 23, 216, 177, 216, 167, 216, 179, 32, 51, 48, 56, 32, 45, 32, 218, 175, 217, 136, 216, 180, 216, 170, 219, 140, 16, 192, 1, 28, 12, 109, 99, 2, 52, 50, 0, 0, 0 });
            lsv_res.ItemsSource = table.DefaultView;
            lsv_res.DisplayMemberPath = "Name";
            lsv_res.SelectedValuePath = "D#";
        }
        #endregion
        #region - EVENTS -
        void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // sender must be a UIElement. Its new IsEnabled state is passed on so the element's
            // styling follows it.
            var sndr = sender as UIElement;
            if (sndr.IsEnabled)
                UI.StylishIsEnabled(sndr, true);
            else
                UI.StylishIsEnabled(sndr, false);
        }
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LoadData();
        }
        #endregion
    }
}
