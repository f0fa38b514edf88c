/*
 * Builds a read-only results view for a solver run from two data tables and a set of preformatted
 * strings. The constructor fills the status texts. Each nutrition-table row after row 0 becomes a
 * Nutrient grid row and a pie Category, and each need-table row after row 0 becomes an Analysis
 * row colored by compareResult. Visibility flags in Constants decide whether each cell is read
 * from its table or replaced by a placeholder. drawPie finally renders the categories as wedges
 * with a matching legend.
 */
using PelriBex.Domain;
using PelriBex.Domain.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PelriBex.Presentation.Menus
{
    /// <summary>
    /// Interaction logic for SolutionResults.xaml
    /// </summary>
    public partial class SolutionResults : UserControl
    {
        /// <summary>
        /// Seeded with 0, so the nth nutrition row gets the same color each time the control is
        /// built.
        /// </summary>
        System.Random random = new System.Random(0);
        /// <summary>
        /// Precision rounds goal and the nutrition values, but it is overwritten from the need
        /// table before the analysis rows are built.
        /// </summary>
        public SolutionResults(DataTable dtNeed,
            DataTable dtNutrition,
            List<String> idealAminoAcidsSolutionResults,
            String details,
            String diulationPerc,
            String diulationDeviationPerc,
            String deviationPerc,
            String solveTecniqueName,
            String dcad,
            String solveTime,
            String sooye,
            String goal, int precision)
        {
            InitializeComponent();
            this.FontFamily = App.MainFont;
            txt_sooye.Text = sooye;
            txt_method.Text = solveTecniqueName;
            // The status label is always set to the same fixed success text, whatever the
            // arguments hold.
            txt_stat.Text = "موفق";
            // A null or empty goal shows a dash placeholder before the currency unit instead of a
            // number.
            if (!string.IsNullOrEmpty(goal))
                txt_goal.Text = " " + roundNumber(double.Parse(goal), precision).ToString() + " تومان";
            else
                txt_goal.Text = " -- تومان";
            txt_details.Text = details;
            txt_time.Text = solveTime;
            txt_dcad.Text = " " + dcad;
            // The string "-1" marks a value that is not available, and each such value is hidden
            // together with its label (t2, t3 or t1). Hidden, unlike Collapsed, still reserves the
            // layout space.
            if (deviationPerc.Equals("-1")){
                t2.Visibility = Visibility.Hidden;
                txt_deviation.Visibility = Visibility.Hidden;
            }else
                txt_deviation.Text = " " + deviationPerc;
            if (diulationPerc.Equals("-1")){
                t3.Visibility = Visibility.Hidden;
                txt_diulation_perc.Visibility = Visibility.Hidden;
            }else
                txt_diulation_perc.Text = " " + diulationPerc;
            if (diulationDeviationPerc.Equals("-1")){
                t1.Visibility = Visibility.Hidden;
                txt_diulation_deviation.Visibility = Visibility.Hidden;
            }else
                txt_diulation_deviation.Text = " " + diulationDeviationPerc;

            // The ideal amino acid column is only ever made visible here, so with a null list it
            // keeps its XAML setting.
            if (idealAminoAcidsSolutionResults != null)
                nAsidAmineColumn.Visibility = Visibility.Visible;
            List<Nutrient> nutrients = new List<Nutrient>();
            List<Category> Categories = new List<Category>();
            // Row 0 is skipped. Each later row yields one Nutrient and one Category in the same
            // order.
            for (int i = 1; i < dtNutrition.Rows.Count; i++)
            {
                DataRow dr = dtNutrition.Rows[i];
                // Hidden columns fall back to "--" for text and "0" for numbers, and visible
                // numeric cells are cast directly to double. final_price is price times percentage
                // over 100, so a price of 2000 at 25 gives 500.
                nutrients.Add(new Nutrient()
                {
                    name = Constants.column_nutrition_name.visible ? dr[Constants.column_nutrition_name.index].ToString() : "--",
                    final_price = Constants.column_nutrition_price.visible && Constants.column_nutrition_percentage.visible
                    ? roundNumber((double)dr[Constants.column_nutrition_price.index] * ((double)dr[Constants.column_nutrition_percentage.index] / 100), precision).ToString() : "0",
                    min = Constants.column_nutrition_limit_min.visible ? dr[Constants.column_nutrition_limit_min.index].ToString() : "--",
                    max = Constants.column_nutrition_limit_max.visible ? dr[Constants.column_nutrition_limit_max.index].ToString() : "--",
                    percentage = Constants.column_nutrition_percentage.visible ? roundNumber((double)dr[Constants.column_nutrition_percentage.index], precision).ToString() : "0",
                    price = Constants.column_nutrition_price.visible ? roundNumber((double)dr[Constants.column_nutrition_price.index], precision).ToString() : "0",
                });
                Categories.Add(new Category()
                {
                    Title = Constants.column_nutrition_name.visible ? dr[Constants.column_nutrition_name.title].ToString() : "--",
                    Percentage = Constants.column_nutrition_percentage.visible ? (float)roundNumber((double)dr[Constants.column_nutrition_percentage.index], precision) : 0,
                    ColorBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(getRandColor()))
                });
            }
            List<Analysis> analysis = new List<Analysis>();
            // count ends as the most decimal places found among the non-empty visible min, max and
            // value cells. For example, cells 0.25, 1.5 and 3 give 2.
            int count = 0;
            for (int i = 1; i < dtNeed.Rows.Count; i++)
            {
                DataRow needRow = dtNeed.Rows[i];
                int c = 0;
                if (Constants.column_need_min.visible)
                {
                    string value = needRow[Constants.column_need_min.index].ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        c = Constants.CountDecimalPlaces(double.Parse(value));
                        if (c > count)
                            count = c;
                    }
                }
                if (Constants.column_need_max.visible)
                {
                    string value = needRow[Constants.column_need_max.index].ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        c = Constants.CountDecimalPlaces(double.Parse(value));
                        if (c > count)
                            count = c;
                    }
                }
                if (Constants.column_need_value.visible)
                {
                    string value = needRow[Constants.column_need_value.index].ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        c = Constants.CountDecimalPlaces(double.Parse(value));
                        if (c > count)
                            count = c;
                    }
                }

            }
            // From here on, calculated needs and ideal amino acid values are rounded to as many
            // decimals as the most precise limit in the table.
            precision = count;
            for (int i = 1; i < dtNeed.Rows.Count; i++)
            {
                DataRow needRow = dtNeed.Rows[i];
                // min, max and need keep the table's own text unrounded, and only the satisfied
                // value is rounded. diulationNeed and nAsidAmine are always "--".
                Analysis a = new Analysis()
                {
                    name = Constants.column_need_name.visible ? needRow[Constants.column_need_name.index].ToString() : "--",
                    calculatedNeed = Constants.column_need_satisfied.visible ? roundNumber((double)needRow[Constants.column_need_satisfied.index], precision).ToString() : "--",
                    min = Constants.column_need_min.visible ? needRow[Constants.column_need_min.index].ToString() : "--",
                    max = Constants.column_need_max.visible ? needRow[Constants.column_need_max.index].ToString() : "--",
                    diulationNeed = "--",
                    nAsidAmine = "--",
                    nAsidAmineBeIdeal = "--",
                    need = Constants.column_need_value.visible ? needRow[Constants.column_need_value.index].ToString() : "--",
                };
                // The list is read with the same row index i, so its entry 0 is never used.
                // Missing or empty entries keep the "--" placeholder.
                if (idealAminoAcidsSolutionResults != null && idealAminoAcidsSolutionResults.Count > i && !string.IsNullOrEmpty(idealAminoAcidsSolutionResults[i]))
                    a.nAsidAmineBeIdeal = roundNumber(double.Parse(idealAminoAcidsSolutionResults[i]), precision).ToString();
                // compareResult parses need and calculatedNeed first, so both must be numeric text
                // at this point.
                a.textColor = compareResult(a.need, a.calculatedNeed, a.min, a.max);
                analysis.Add(a);
            }
            dtg_nutrients.ItemsSource = nutrients;
            dtg_analysis.ItemsSource = analysis;
            drawPie(Categories);
        }
        /// <summary>
        /// Math.Round's default midpoint rule rounds halves to even, so 2.5 at precision 0 gives 2.
        /// </summary>
        private double roundNumber(double value, int precision)
        {
            return Math.Round(value, precision);
        }
        /// <summary>
        /// Returns a Constants.RESULT_COLORS name for a calculated value against its limits. With
        /// only one limit, a value below it is YELLOW, equal is GREEN and above is RED. With both
        /// limits, below min is YELLOW, the inclusive range is GREEN and above max is RED: for min
        /// 10 and max 20, a value of 20 gives GREEN and 21 gives RED. need is parsed but never
        /// compared.
        /// </summary>
        private string compareResult(string need, string calculatedNeed, string min = "", string max = "")
        {
            double _need = double.Parse(need);
            double _calc_need = double.Parse(calculatedNeed);
            // Because && binds tighter than ||, the first clause means both limits are empty. The
            // other clauses treat "0" as no limit only when the other side is "0" or empty, so min
            // "0" with max "5" still goes to the range check.
            if (string.IsNullOrEmpty(min) && string.IsNullOrEmpty(max) || (min.Equals("0") && max.Equals("0")) || (string.IsNullOrEmpty(min) && max.Equals("0")) || (string.IsNullOrEmpty(max) && min.Equals("0")))
                return Constants.RESULT_COLORS.PURPLE.ToString();
            if (!string.IsNullOrEmpty(min) && string.IsNullOrEmpty(max))
            {
                double _min = double.Parse(min);
                if (_calc_need < _min)
                    return Constants.RESULT_COLORS.YELLOW.ToString();
                else if (_calc_need == _min)
                    return Constants.RESULT_COLORS.GREEN.ToString();
                else if (_calc_need > _min)
                    return Constants.RESULT_COLORS.RED.ToString();
            }
            else if (string.IsNullOrEmpty(min) && !string.IsNullOrEmpty(max))
            {
                double _max = double.Parse(max);
                if (_calc_need < _max)
                    return Constants.RESULT_COLORS.YELLOW.ToString();
                else if (_calc_need == _max)
                    return Constants.RESULT_COLORS.GREEN.ToString();
                else if (_calc_need > _max)
                    return Constants.RESULT_COLORS.RED.ToString();
            }
            else if (!string.IsNullOrEmpty(min) && !string.IsNullOrEmpty(max))
            {
                double _min = double.Parse(min);
                double _max = double.Parse(max);
                if (_calc_need < _min)
                    return Constants.RESULT_COLORS.YELLOW.ToString();
                else if (_calc_need >= _min && _calc_need <= _max)
                    return Constants.RESULT_COLORS.GREEN.ToString();
                else if (_calc_need > _max)
                    return Constants.RESULT_COLORS.RED.ToString();
            }
            // Reached only when every comparison is false, which happens when a parsed value is
            // NaN.
            return "0";
        }
        /// <summary>
        /// Draws wedges on a 200 by 200 canvas with radius 100. Angles start at the positive x axis
        /// and grow clockwise on screen because canvas y points down. Each wedge spans Percentage ×
        /// 3.6 degrees after the previous one, so shares of 40 and 30 give 0° to 144° and 144° to
        /// 252°.
        /// </summary>
        private void drawPie(List<Category> Categories)
        {
            float canvasWidth = 200;
            float canvasHeight = 200;
            float canvasCenterX = canvasWidth / 2;
            float canvasCenterY = canvasHeight / 2;
            double circleRadius = canvasWidth / 2;

            mainCanvas.Width = canvasWidth;
            mainCanvas.Height = canvasHeight;
            // Sorting largest first makes the legend order match the wedge order.
            Categories = Categories.OrderByDescending(c => c.Percentage).ToList();
            detailsItemsControl.ItemsSource = Categories;
            double startAt = 0;
            double prevEndAt = 0;
            foreach (var item in Categories)
            {
                // For a full share, the arc's start and end points would coincide and draw
                // nothing, so one whole ellipse is drawn and the method returns. After the sort,
                // Categories[0] holds the largest share.
                if (item.Percentage == 100)
                {
                    Ellipse ell = new Ellipse()
                    {
                        Width = circleRadius * 2,
                        Height = circleRadius * 2,
                        Fill = Categories[0].ColorBrush,
                        Stroke = Brushes.White,
                        StrokeThickness = 0.2
                    };
                    Canvas.SetLeft(ell, canvasCenterX - circleRadius);
                    Canvas.SetTop(ell, canvasCenterY - circleRadius);
                    mainCanvas.Children.Add(ell);
                    return;
                }

                // startAt still holds the previous end angle here, so the wedge begins where the
                // last one stopped. It is advanced to this wedge's end just below.
                double startX = circleRadius * Math.Cos(startAt * Math.PI / 180) + canvasCenterX;
                double startY = circleRadius * Math.Sin(startAt * Math.PI / 180) + canvasCenterY;

                startAt = ((item.Percentage * 360) / 100) + prevEndAt;

                double endX = circleRadius * Math.Cos(startAt * Math.PI / 180) + canvasCenterX;
                double endY = circleRadius * Math.Sin(startAt * Math.PI / 180) + canvasCenterY;

                // This segment is not stroked, so the wedge outline is not drawn along this edge.
                // The white lines below draw the separators instead.
                var straightLine = new LineSegment(new Point(startX, startY), false);

                // Sweeps over 180°, which means shares over 50%, need IsLargeArc, or WPF takes the
                // shorter arc between the two points.
                bool isArcLargerThanHalf = item.Percentage > 50;
                
                var curve = new ArcSegment
                {
                    Size = new Size(circleRadius, circleRadius),
                    Point = new Point(endX, endY),
                    SweepDirection = SweepDirection.Clockwise,
                    IsLargeArc = isArcLargerThanHalf,
                };

                var lineToCenter = new LineSegment(new Point(canvasCenterX, canvasCenterY), false);
                

                // The closed figure runs from the center to the start point, along the arc and
                // back to the center, which forms a filled wedge.
                var figure = new PathFigure(new Point(canvasCenterX, canvasCenterY),

                    new List<PathSegment> { straightLine, curve, lineToCenter }, true);

                var geometryPath = new PathGeometry(new List<PathFigure>() { figure });

                Path pie = new Path { Fill = item.ColorBrush, Data = geometryPath };
                mainCanvas.Children.Add(pie);

                prevEndAt = startAt;
                // Every wedge adds two thin white radii to its start and end points, so edges
                // shared by neighbouring wedges are drawn twice.
                Line line1 = new Line()
                {
                    X1 = canvasCenterX,
                    Y1 = canvasCenterY,
                    X2 = straightLine.Point.X,
                    Y2 = straightLine.Point.Y,
                    Stroke = Brushes.White,
                    StrokeThickness = 0.2
                };
                Line line2 = new Line()
                {
                    X1 = canvasCenterX,
                    Y1 = canvasCenterY,
                    X2 = curve.Point.X,
                    Y2 = curve.Point.Y,
                    Stroke = Brushes.White,
                    StrokeThickness = 0.2
                };
                mainCanvas.Children.Add(line1);
                mainCanvas.Children.Add(line2);
            }
        }
        private string getRandColor() {
            // Next(0x1000000) yields 0 to 0xFFFFFF, written as six hex digits after "#", so 255
            // becomes "#0000FF". With no alpha digits, the converted color is opaque.
            string randomColor = String.Format("#{0:X6}", random.Next(0x1000000));
            return randomColor;
        }
        /// <summary>
        /// Keeps Res_opacity matched to the size of the border raising the event. The next handler
        /// does the same for Res_opacity2.
        /// </summary>
        private void Border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Res_opacity.Width = ((Border)sender).ActualWidth;
            Res_opacity.Height = ((Border)sender).ActualHeight;
        }
        private void Border_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
            Res_opacity2.Width = ((Border)sender).ActualWidth;
            Res_opacity2.Height = ((Border)sender).ActualHeight;
        }
    }

    /// <summary>
    /// One wedge of the pie. Percentage sets its angle and ColorBrush its fill, and the same sorted
    /// objects feed the legend.
    /// </summary>
    public class Category
    {
        public float Percentage { get; set; }
        public string Title { get; set; }
        public Brush ColorBrush { get; set; }
    }
    /// <summary>
    /// Row of the nutrients grid. Every value is already formatted text, so the grid shows it as
    /// given.
    /// </summary>
    public class Nutrient
    {
        public string name { get; set; }
        public string price { get; set; }
        public string max { get; set; }
        public string min { get; set; }
        public string percentage { get; set; }
        public string final_price { get; set; }
    }
    /// <summary>
    /// Row of the analysis grid. The constructor always overwrites textColor with the result of
    /// compareResult.
    /// </summary>
    public class Analysis
    {
        public string name { get; set; }
        public string calculatedNeed { get; set; }
        public string min { get; set; }
        public string max { get; set; }
        public string diulationNeed { get; set; }
        public string need { get; set; }
        public string nAsidAmineBeIdeal { get; set; }
        public string nAsidAmine { get; set; }
        public string textColor { get; set; } = "3";
    }
}
