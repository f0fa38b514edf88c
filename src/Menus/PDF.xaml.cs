/*
 * Builds a printable page from a nutrition table. Each data row becomes a right-to-left line of
 * text cells, plus a cost cell when both percentage and price columns are visible. All of these
 * cells sit inside one grid row and are stacked by top margins. The background and logo images are
 * loaded from application settings before any table content. A bad or missing path is swallowed
 * and leaves that image empty.
 */
using PelriBex.Applications.Helpers;
using PelriBex.Domain;
using PelriBex.Properties;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace PelriBex.Presentation.Menus
{
    public partial class PDF : UserControl
    {
        public PDF(DataTable table1, DataTable table2)
        {
            FontFamily = App.MainFont;

            InitializeComponent();
            try
            { backImage.ImageSource = new BitmapImage(new Uri(Properties.Settings.Default.PdfBack)); }
            catch { }
            #region image

            try
            { Logo.BeginInit(); Logo.Source = new BitmapImage(new Uri(Properties.Settings.Default.Logo)); Logo.EndInit(); }
            catch
            { }

            #endregion

            // A leading label row is skipped. row counts only drawn rows, so the first data row
            // still sits at margin 0 rather than 22.
            int i = SolverHelper.firstRowIsLabel(table1, Constants.rationNutritionColumns) ? 1 : 0;
            int row = 0;
            for (; i < table1.Rows.Count; i++)
            {
                for (int j = 0; j < table1.Columns.Count; j++)
                {
                    // With the cost share shown, grid column 0 is its own, so data column 5 is not
                    // drawn beneath it.
                    if (5 - j == 0 && Constants.column_nutrition_percentage.visible && Constants.column_nutrition_price.visible)
                        continue;
                    // Every cell shares grid row 1, and its vertical position comes only from the
                    // top margin, row * 22. The third drawn row therefore sits 44 units down.
                    TextBlock txt_in1 = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table1.Rows[i][j].ToString(),
                        Margin = new Thickness(0, row * 22, 0, 0),
                        VerticalAlignment = VerticalAlignment.Top
                    };
                    // Mirrors the column order for the right-to-left page: data column 0 lands in
                    // grid column 5 and data column 5 in grid column 0.
                    Grid.SetColumn(txt_in1, 5 - j);
                    Grid.SetRow(txt_in1, 1);
                    grid1.Children.Add(txt_in1);
                }

                if (Constants.column_nutrition_percentage.visible && Constants.column_nutrition_price.visible)
                {
                    // Cost share is percentage / 100 * price, rounded to three places; for
                    // example, 25 and 12.4 give 3.1. Both cells must hold double values, because
                    // the unboxing casts throw on any other type or on DBNull.
                    TextBlock txt_cost = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = Math.Round((double)table1.Rows[i][Constants.column_nutrition_percentage.index] / 100 * (double)table1.Rows[i][Constants.column_nutrition_price.index], 3).ToString(),
                        Margin = new Thickness(0, row * 22, 0, 0),
                        VerticalAlignment = VerticalAlignment.Top
                    };
                    Grid.SetColumn(txt_cost, 0);
                    Grid.SetRow(txt_cost, 1);
                    grid1.Children.Add(txt_cost);
                }

                // The separator is drawn one row-height below this row's text, at (row + 1) * 22,
                // and spans all six columns.
                Line line2 = new Line
                {
                    Stretch = Stretch.Fill,
                    VerticalAlignment = VerticalAlignment.Top,
                    X2 = 1,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                    Height = 2,
                    Margin = new Thickness(0, (row + 1) * 22, 0, 0)
                };
                Grid.SetRow(line2, 1);
                Grid.SetColumnSpan(line2, 6);
                grid1.Children.Add(line2);

                // Grows the grid by one row-height per drawn row so the margin-stacked content
                // stays inside it.
                grid1.Height += 22;
                row++;
            }
        }
    }
}
