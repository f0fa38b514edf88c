/*
 * Converts a typed amount between two groups of units: four mass units related by powers of ten,
 * and five energy units related by factors of 1000 and 4.2. The constructor fills four radio
 * groups with unit headers and selects the first item in each. The calculate button reads both
 * pairs of selections and writes both results, so each click refreshes the mass and energy outputs
 * together.
 */
using PelriBex.Domain;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class ToolConvert : UserControl
    {
        #region - FEILDS -
        public static FrameworkElement conv;
        #endregion
        #region - CTOR -
        public ToolConvert()
        {
            InitializeComponent();

            rg_input.SetItems(new DM_Popup[] { new DM_Popup { Header = "میلی گرم", IsChecked = true }, new DM_Popup { Header = "گرم" }, new DM_Popup { Header = "کیلو گرم" }, new DM_Popup { Header = "تن" } });
            rg_output.SetItems(new DM_Popup[] { new DM_Popup { Header = "میلی گرم", IsChecked = true }, new DM_Popup { Header = "گرم" }, new DM_Popup { Header = "کیلو گرم" }, new DM_Popup { Header = "تن" } });

            rg_output2.SetItems(new DM_Popup[] { new DM_Popup { Header = "کالری", IsChecked = true }, new DM_Popup { Header = "کیلو کالری" }, new DM_Popup { Header = "ژول" }, new DM_Popup { Header = "کیلو ژول" }, new DM_Popup { Header = "مگا ژول" } });
            rg_input2.SetItems(new DM_Popup[] { new DM_Popup { Header = "کالری", IsChecked = true }, new DM_Popup { Header = "کیلو کالری" }, new DM_Popup { Header = "ژول" }, new DM_Popup { Header = "کیلو ژول" }, new DM_Popup { Header = "مگا ژول" } });

            // Starting at index 0 puts every switch in the click handler on a defined case. An
            // index of -1 would fall to the default branches instead.
            rg_output.SelectedIndex = rg_input.SelectedIndex = 0;
            rg_output2.SelectedIndex = rg_input2.SelectedIndex = 0;

            this.Loaded += ToolConvert_Loaded;
        }
        private async void ToolConvert_Loaded(object sender, RoutedEventArgs e)
        { }
        #endregion
        #region - EVENTS -
        private void btn_calc_Click(object sender, RoutedEventArgs e)
        {
            // to holds the scale exponent of the input unit and from holds that of the output
            // unit. Their difference becomes a power of ten.
            double to = 9, from = 0;

            int f = rg_input.SelectedIndex;
            // Indexes 0 to 3 map to exponents 9, 6, 3 and 0, so neighbouring units differ by a
            // factor of 1000. Any other index is treated like index 3.
            switch (f)
            {
                case 0:
                    to = 9;
                    break;
                case 1:
                    to = 6;
                    break;
                case 2:
                    to = 3;
                    break;
                case 3:
                    to = 0;
                    break;
                default:
                    to = 0;
                    break;
            }
            // The output unit uses the same table, with the same fallback to 0.
            int t = rg_output.SelectedIndex;
            switch (t)
            {
                case 0:
                    from = 9;
                    break;
                case 1:
                    from = 6;
                    break;
                case 2:
                    from = 3;
                    break;
                case 3:
                    from = 0;
                    break;
                default:
                    from = 0;
                    break;
            }
            // Example: input index 1 (to = 6) and output index 0 (from = 9) give 10^(9 - 6) =
            // 1000, so 5 becomes 5000. Swapping the two selections divides by 1000 instead.
            txt_output.Text = (txt_input.Number * (Math.Pow(10, (from - to)))).ToString();

            #region - Energy -
            // The energy amount is first normalised to the unit at index 0. Index 1 counts as 1000
            // of that unit, and indexes 2 to 4 are scaled by 1, 1000 or 1000000 and then divided
            // by 4.2. With no matching selection, input stays 0.
            double input = 0;
            int i = rg_input2.SelectedIndex;
            switch (i)
            {
                case 0:
                    input = txt_input2.Number;
                    break;
                case 1:
                    input = txt_input2.Number * 1000;
                    break;
                case 2:
                    input = txt_input2.Number / 4.2;
                    break;
                case 3:
                    input = txt_input2.Number * 1000 / 4.2;
                    break;
                case 4:
                    input = txt_input2.Number * 1000000 / 4.2;
                    break;
                default:
                    break;
            }

            // Each output case undoes the normalisation for its unit. Example: 42 at input index 2
            // normalises to 10, and output index 3 shows 10 * 4.2 / 1000 = 0.042. An unmatched
            // index leaves txt_output2 unchanged.
            switch (rg_output2.SelectedIndex)
            {
                case 0:
                    txt_output2.Text = input.ToString();
                    break;
                case 1:
                    txt_output2.Text = (input / 1000).ToString();
                    break;
                case 2:
                    txt_output2.Text = (input * 4.2).ToString();
                    break;
                case 3:
                    txt_output2.Text = (input * 4.2 / 1000).ToString();
                    break;
                case 4:
                    txt_output2.Text = (input * 4.2 / 1000000).ToString();
                    break;
                default:
                    break;
            }
            #endregion
            return;
        }
        #endregion
    }
}
