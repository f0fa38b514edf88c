/*
 * Lays out two tables side by side on a printable page. For each row index, table1's values fill
 * the two right-hand grid columns and table2's values at the same position fill the two left-hand
 * ones. All cells sit in grid row 1, offset by row * 22. Background and logo come from settings,
 * and load failures are swallowed. table2 is read with table1's row and column indices, so it must
 * have at least as many rows and columns as table1, or indexing throws.
 */
using PelriBex.Properties;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace PelriBex.Presentation.Menus
{
    public partial class PDFMIXER : UserControl
    {
        public PDFMIXER(DataTable table1, DataTable table2)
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

            // There is no label-row check here: the row index i alone sets each row's margin, so
            // row 0 sits at the top.
            for (int i = 0; i < table1.Rows.Count; i++)
            {
                for (int j = 0; j < table1.Columns.Count; j++)
                {
                    TextBlock txt_in1 = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table1.Rows[i][j].ToString(),
                        Margin = new Thickness(0, i * 22, 0, 0),
                        VerticalAlignment=VerticalAlignment.Top
                    };
                    TextBlock txt_in2 = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table2.Rows[i][j].ToString(),
                        Margin = new Thickness(0, i * 22, 0, 0),
                        VerticalAlignment = VerticalAlignment.Top
                    };
                    TextBlock txt_in = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table2.Rows[i][j].ToString(),
                        Margin = new Thickness(0, i * 22, 0, 0),
                        VerticalAlignment = VerticalAlignment.Top
                    };

                    // table1 column 0 goes to grid column 3 and column 1 to grid column 2,
                    // mirroring the order for the right-to-left page.
                    Grid.SetColumn(txt_in1, 3 - j);
                    Grid.SetRow(txt_in1, 1);

                    // table2 values take grid columns 1 and 0. A third data column would give 1 -
                    // 2 = -1, which Grid.SetColumn rejects by throwing, so the tables can have at
                    // most two columns.
                    Grid.SetColumn(txt_in, 1 - j);
                    Grid.SetRow(txt_in, 1);
                    
                    grid1.Children.Add(txt_in1);
                    grid1.Children.Add(txt_in);
                }
                
                // The separator goes under row i, at (i + 1) * 22, and spans all four columns.
                Line line2 = new Line
                {
                    Stretch = Stretch.Fill,
                    VerticalAlignment = VerticalAlignment.Top,
                    X2 = 1,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                    Height = 2,
                    Margin = new Thickness(0, (i + 1) * 22, 0, 0)
                };
                Grid.SetRow(line2, 1);
                Grid.SetColumnSpan(line2, 4);
                grid1.Children.Add(line2);

                // Adding one row-height per table row keeps the margin-stacked content inside the
                // grid.
                grid1.Height += 22;
            }


        }




    }
}
