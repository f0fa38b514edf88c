using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Interaction logic for AboutUs.xaml
    /// </summary>
    public partial class AboutUs : UserControl
    {
        /// <summary>
        /// Partial class; its other half is generated from AboutUs.xaml at build time.
        /// </summary>
        public AboutUs()
        {
            // Loads the XAML markup; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
