using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using PelriBex.Applications.Helpers;
using PelriBex.Applications.Utils;
using PelriBex.Domain;
using Xunit;

namespace PelriBex.Tests
{
    public class RationTableTests
    {
        static string[] Names(DataTable dt) => dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

        static string[] Titles(IEnumerable<RationColumn> columns) => columns.Select(c => c.title).ToArray();

        /// <summary>
        /// A labelled table as the solve page gets it: columns in the given order, labels in row 0.
        /// </summary>
        static DataTable Labelled(params RationColumn[] order)
        {
            var dt = new DataTable();
            for (int i = 0; i < order.Length; i++)
                dt.Columns.Add("c" + i, order[i].label.GetType());
            dt.Rows.Add(order.Select(c => c.label).ToArray());
            return dt;
        }

        [Fact]
        public void TableWithoutLabelRowGetsOneAndIsThenLabelled()
        {
            // As win3SolverDataGridSchemeCreator builds it, with one data row as the PDF page gets it.
            var columns = Constants.rationNeedColumns;
            var dt = new DataTable();
            foreach (var col in columns)
                dt.Columns.Add(col.title, col.label.GetType());
            dt.Rows.Add("ليزين %", 1.0, 1.2, 0.0, 1.1);
            Assert.False(SolverHelper.firstRowIsLabel(dt, columns));

            DataRow labelRow = SolverHelper.createIfNotExistLabelRow(dt, columns);
            SolverHelper.RationColumnArrangement(dt, columns);

            Assert.Same(dt.Rows[0], labelRow);
            Assert.True(SolverHelper.firstRowIsLabel(dt, columns));
            Assert.Equal(Titles(columns), Names(dt));
            Assert.Equal("ليزين %", dt.Rows[1][Constants.column_need_name.index]);
            // A second call finds the label row and adds none.
            Assert.Null(SolverHelper.createIfNotExistLabelRow(dt, columns));
            Assert.Equal(2, dt.Rows.Count);
        }

        [Fact]
        public void ArrangementMovesLabelledColumnsRemovesUnknownAndInvisibleAndNamesByTitle()
        {
            var value = Constants.column_need_value;
            var hiddenValue = new RationColumn { label = value.label, index = value.index, visible = false, title = value.title };
            var columns = Constants.rationNeedColumns.Select(c => c == value ? hiddenValue : c).ToList();
            var unknown = new RationColumn { label = "ستون ناشناخته" };
            var dt = Labelled(value, unknown, Constants.column_need_name, Constants.column_need_max,
                Constants.column_need_min, Constants.column_need_satisfied);

            SolverHelper.RationColumnArrangement(dt, columns);

            Assert.Equal(Titles(columns.Where(c => c.visible)), Names(dt));
            Assert.Equal(Constants.column_need_max.label, dt.Rows[0][Constants.column_need_max.index]);

            // After a removal at column 0 the scan starts over at column 0 itself.
            dt = Labelled(unknown, unknown, Constants.column_need_min, Constants.column_need_max,
                Constants.column_need_satisfied, Constants.column_need_value);
            SolverHelper.RationColumnArrangement(dt, Constants.rationNeedColumns);
            Assert.DoesNotContain(unknown.label, dt.Rows[0].ItemArray);
        }

        [Fact]
        public void ArrangementLeavesATableOneColumnShortWithoutThrowing()
        {
            // The satisfied column is missing, so the value column's index equals the column count.
            var dt = Labelled(Constants.column_need_name, Constants.column_need_min,
                Constants.column_need_max, Constants.column_need_value);

            SolverHelper.RationColumnArrangement(dt, Constants.rationNeedColumns);

            Assert.Equal(4, dt.Columns.Count);
        }

        [Fact]
        public void NeedQueryLeavesOutTheMineralAndVitaminRangesButKeepsCholine()
        {
            Assert.Contains("kolin as 'کولین (mg/kg)'", Entractions.needQueryColumns);
            Assert.DoesNotContain("mg as 'منیزم (mg/kg)'", Entractions.needQueryColumns);
            Assert.DoesNotContain("b8 as 'مایواینوزیتول ب 8 (mg/kg)'", Entractions.needQueryColumns);
            Assert.StartsWith("me as", Entractions.needQuery);
            Assert.EndsWith("nfe as 'NFE %' ", Entractions.needQuery);
        }

        [Fact]
        public void CountDecimalPlacesIgnoresTheThreadCulture()
        {
            var old = CultureInfo.CurrentCulture;
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = "/";
            CultureInfo.CurrentCulture = culture;
            try
            {
                Assert.Equal(1, Constants.CountDecimalPlaces(2.5));
                Assert.Equal(3, Constants.CountDecimalPlaces(0.125));
                Assert.Equal(0, Constants.CountDecimalPlaces(3));
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }
        }
    }
}
