using System.Windows.Controls;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for TabControl.xaml
    /// </summary>
    public partial class TabControl : System.Windows.Controls.TabControl
    {
        /// <summary>
        /// Loads TabControl.xaml, which adds no content of its own.
        /// </summary>
        public TabControl()
        {
            InitializeComponent();
        }
    }
}
