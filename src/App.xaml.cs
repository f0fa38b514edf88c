using System.Windows;
using System.Windows.Media;

namespace PelriBex.Presentation
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The font of every window and page. No font file ships, so a Windows font that holds the
        /// Persian letters is used; it is set before Win is built, since Win's first-run dialog
        /// reads it.
        /// </summary>
        public static FontFamily MainFont = new FontFamily("Tahoma");
    }
}
