using System.Windows.Controls;
using System.Windows.Media;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// An entry of the solve page's error list, pointing at the grid row it is about.
    /// </summary>
    public class Error
    {
        public DataGridRow dataGridRow { get; set; }
        public string Text { get; set; }
        public SolidColorBrush Color { get; set; }
    }
}
