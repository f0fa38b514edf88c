using PelriBex.Presentation.Controls.Tools;
using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Lists the saved rations.
    /// </summary>
    public partial class Reports : UserControl
    {
        public Reports()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the list that the saved-rations tool of the main window holds.
        /// </summary>
        public void loadData()
        {
            var savedDiets = (ToolSaveDiet)((TabItem)((Win)Application.Current.MainWindow).FirstTab.Items[1]).Content;
            lsv_res.ItemsSource = savedDiets.lsv_res.ItemsSource;
        }
    }
}
