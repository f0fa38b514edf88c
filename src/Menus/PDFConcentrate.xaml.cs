/*
 * Fills a two-column printable page from two tables. The selected ingredients of table1, with
 * their percentages, go into grid2, and every row of table2, with its analysis value, goes into
 * grid1. Background and logo images are loaded from application settings first, and any load
 * failure is swallowed. Each section is drawn only when its table has the expected columns;
 * otherwise that grid gets no entries. Both sections share one layout: the name in column 1, the
 * value in column 0, a separator line per entry, a closing line after the last entry, and 22 units
 * of grid height per entry.
 */
using PelriBex.Applications.Helpers;
using PelriBex.Domain;
using PelriBex.Properties;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace PelriBex.Presentation.Menus
{
    public partial class PDFConcentrate : UserControl
    {
        public PDFConcentrate(DataTable table1, DataTable table2)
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

            // All three columns must exist, or the whole ingredient section is skipped, so a table
            // lacking any one of them prints nothing here.
            if (table1.Columns.Contains("Selected") && table1.Columns.Contains("name") && table1.Columns.Contains("Percentage"))
            {
                // j counts only drawn entries, so unselected rows leave no gap in the layout.
                int j = 0;
                for (int i = 0; i < table1.Rows.Count; i++)
                {
                    // This is an unboxing cast, so a Selected cell holding DBNull or a non-Boolean
                    // value throws here.
                    if ((Boolean)table1.Rows[i]["Selected"])
                    {
                        TextBlock txt_in1 = new TextBlock
                        {
                            FlowDirection = FlowDirection.RightToLeft,
                            TextAlignment = TextAlignment.Center,
                            Text = table1.Rows[i]["name"].ToString(),
                            Margin = new Thickness(0, j * 22, 0, 0),

                            VerticalAlignment = VerticalAlignment.Top
                        };
                        Grid.SetColumn(txt_in1, 1);
                        // Each entry gets both its own grid row, j + 1, and a top margin of j *
                        // 22. Grid row 0 receives no text from this loop.
                        Grid.SetRow(txt_in1, j + 1);
                        grid2.Children.Add(txt_in1);


                        txt_in1 = new TextBlock
                        {
                            FlowDirection = FlowDirection.RightToLeft,
                            TextAlignment = TextAlignment.Center,
                            Text = table1.Rows[i]["Percentage"].ToString(),
                            Margin = new Thickness(0, j * 22, 0, 0),

                            VerticalAlignment = VerticalAlignment.Top
                        };
                        Grid.SetColumn(txt_in1, 0);
                        Grid.SetRow(txt_in1, j + 1);
                        grid2.Children.Add(txt_in1);

                        // The entry's separator sits in grid row j with the same j * 22 margin, so
                        // it lies in the row above the entry's text in row j + 1.
                        Line line2 = new Line
                        {
                            Stretch = Stretch.Fill,
                            VerticalAlignment = VerticalAlignment.Top,
                            X2 = 1,
                            StrokeThickness = 1,
                            Stroke = Brushes.Black,
                            Height = 2,
                            Margin = new Thickness(0, j * 22, 0, 0)
                        };
                        Grid.SetRow(line2, j);
                        Grid.SetColumnSpan(line2, 2);
                        grid2.Children.Add(line2);

                        // Example: with Selected set to true, false, true, two entries are drawn
                        // (j is 0 and then 1) and grid2 grows by 44. The closing line below then
                        // lands in grid row 2 with margin 44.
                        grid2.Height += 22;
                        j++;
                    }
                }

                // The closing line uses the final j, which is the count of drawn entries. It is
                // drawn even when no row is selected, in which case it sits in row 0 with no
                // margin.
                Line line3 = new Line
                {
                    Stretch = Stretch.Fill,
                    VerticalAlignment = VerticalAlignment.Top,
                    X2 = 1,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                    Height = 2,
                    Margin = new Thickness(0, j * 22, 0, 0)
                };
                Grid.SetRow(line3, j);
                Grid.SetColumnSpan(line3, 2);
                grid2.Children.Add(line3);
            }

            // Every row of table2 is drawn, with no selection filter. The Analyses value is shown
            // through ToString and not parsed, so a DBNull cell prints as an empty string.
            if (table2.Columns.Contains("Analyses") && table2.Columns.Contains("name"))
            {
                int j = 0;
                for (int i = 0; i < table2.Rows.Count; i++)
                {
                    TextBlock txt_in1 = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table2.Rows[i]["name"].ToString(),
                        Margin = new Thickness(0, j * 22, 0, 0),

                        VerticalAlignment = VerticalAlignment.Top
                    };
                    Grid.SetColumn(txt_in1, 1);
                    Grid.SetRow(txt_in1, j + 1);
                    grid1.Children.Add(txt_in1);


                    txt_in1 = new TextBlock
                    {
                        FlowDirection = FlowDirection.RightToLeft,
                        TextAlignment = TextAlignment.Center,
                        Text = table2.Rows[i]["Analyses"].ToString(),
                        Margin = new Thickness(0, j * 22, 0, 0),

                        VerticalAlignment = VerticalAlignment.Top
                    };
                    Grid.SetColumn(txt_in1, 0);
                    Grid.SetRow(txt_in1, j + 1);
                    grid1.Children.Add(txt_in1);

                    // Separator placement matches the ingredient section: grid row j, margin j *
                    // 22.
                    Line line2 = new Line
                    {
                        Stretch = Stretch.Fill,
                        VerticalAlignment = VerticalAlignment.Top,
                        X2 = 1,
                        StrokeThickness = 1,
                        Stroke = Brushes.Black,
                        Height = 2,
                        Margin = new Thickness(0, j * 22, 0, 0)
                    };
                    Grid.SetRow(line2, j);
                    Grid.SetColumnSpan(line2, 2);
                    grid1.Children.Add(line2);

                    grid1.Height += 22;
                    j++;

                }

                // Closes the analyses list after the final entry. With an empty table2, this is
                // the only line added to grid1.
                Line line3 = new Line
                {
                    Stretch = Stretch.Fill,
                    VerticalAlignment = VerticalAlignment.Top,
                    X2 = 1,
                    StrokeThickness = 1,
                    Stroke = Brushes.Black,
                    Height = 2,
                    Margin = new Thickness(0, j * 22, 0, 0)
                };
                Grid.SetRow(line3, j);
                Grid.SetColumnSpan(line3, 2);
                grid1.Children.Add(line3);
            }


        }




    }
}
