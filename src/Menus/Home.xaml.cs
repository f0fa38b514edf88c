using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using PelriBex.Properties;

namespace PelriBex.Presentation.Menus {
   public partial class Home : UserControl {
      public Home() {
         // InitializeComponent must run before the image is set, because it creates the img
         // element from the XAML.
         InitializeComponent();
         // The Pen setting is read only once, when the control is built, so a later change does
         // not update the image.
         if ( Properties.Settings.Default.Pen == 0 ) {
            img.Source = new BitmapImage( new Uri( @"pack://application:,,,/Presentation/Resources/Images/home1.jpg" ) );
         } else {
            img.Source = new BitmapImage( new Uri( @"pack://application:,,,/Presentation/Resources/Images/home1.jpg" ) );
         }
      }

      private void Hyperlink_Click( object sender, System.Windows.RoutedEventArgs e ) {
         // Process.Start hands the address to the system to open; nothing waits for it or checks
         // the result.
         Process.Start( "www.vendor-site.example" );
      }

      private void Hyperlink_Click_1( object sender, System.Windows.RoutedEventArgs e ) {
         Process.Start( "www.aparat.com/sample-channel" );
      }
   }
}
