/*
 * Hosts a control that shows caller-supplied shadow-price models in one grid and a single fixed
 * help row in a second grid. The constructor fills the help grid and sets the font. SetData then
 * binds the models, and the resize handler keeps two overlay elements sized to a border.
 */
using PelriBex.Domain.Services;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Interaction logic for ShadowPrices.xaml
    /// </summary>
    public partial class ShadowPrices : UserControl
    {
        public ShadowPrices()
        {
            InitializeComponent();
            this.FontFamily = App.MainFont;
            // The info grid always holds exactly one Help row, which carries only a fixed Persian
            // explanatory text.
            dtg_info.ItemsSource = new List<Help>() { new Help() };
        }
        /// <summary>
        /// Replaces whatever the grid showed before; each call rebinds the whole list.
        /// </summary>
        public void SetData(List<ShadowModel> shadowModels) {
            dtg_shadow_prices.ItemsSource = shadowModels;
        }
        /// <summary>
        /// Both overlays take the border's current rendered size on every resize so they cover it
        /// exactly, and the grid's minimum column width is reapplied each time.
        /// </summary>
        private void Border_SizeChanged_1(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Res_opacity.Width = ((Border)sender).ActualWidth;
            Res_opacity.Height = ((Border)sender).ActualHeight;
            Res2_opacity.Width = ((Border)sender).ActualWidth;
            Res2_opacity.Height = ((Border)sender).ActualHeight;
            dtg_shadow_prices.MinColumnWidth = 217.5;
        }
    }
    public class Help {
        public string description { get; set; } = "افزایش یا کاهش یک واحد ماده مغذی که قیمت حاشیه\u200Cای آن محاسبه شده است، منجر به افزایش یا کاهش قیمت یک کیلو\u200Cگرم جیره به همان اندازه می\u200Cشود.\nاگر قیمت مناسب اقلام خوراکی با توجه به ماده مغذی موجود در آنها مناسب نباشد، قیمت حاشیه\u200Cای منفی خواهد بود.\n" +
            "قیمت حاشیه\u200Cای خیلی بزرگ باشد یعنی فقط در صورت تغییر اندک آن ماده مغذی می\u200Cتوان از آن در کاهش قیمت جیره استفاده کرد.\nدر صورتی که تغییر در مقدار محدودیت یک ماده مغذی سبب تامین مقداری بیشتر از حد تعیین شده آن ماده در جیره باشد قیمت حاشیه\u200Cای آن صفر می\u200Cشود.";
    }
}
