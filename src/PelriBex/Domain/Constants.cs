using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace PelriBex.Domain
{
    public static class Constants
    {
        #region ration columns
        // Numeric columns carry double labels and the name columns string labels; the string
        // labels are what marks row 0 as the label row.
        public static readonly RationColumn column_need_name = new RationColumn { label = "نام ماده مغذی", index = 0, visible = true, title = "نام ماده مغذی" };
        public static readonly RationColumn column_need_min = new RationColumn { label = -1d, index = 1, visible = true, title = "حداقل" };
        public static readonly RationColumn column_need_max = new RationColumn { label = -2d, index = 2, visible = true, title = "حداکثر" };
        public static readonly RationColumn column_need_satisfied = new RationColumn { label = -3d, index = 3, visible = true, title = "تامین شده" };
        public static readonly RationColumn column_need_value = new RationColumn { label = -4d, index = 4, visible = true, title = "مقدار" };

        public static readonly RationColumn column_nutrition_name = new RationColumn { label = "نام خوراک", index = 0, visible = true, title = "نام خوراک" };
        public static readonly RationColumn column_nutrition_price = new RationColumn { label = -1d, index = 1, visible = true, title = "قیمت" };
        public static readonly RationColumn column_nutrition_limit_min = new RationColumn { label = -2d, index = 2, visible = true, title = "حداقل مصرف" };
        public static readonly RationColumn column_nutrition_limit_max = new RationColumn { label = -3d, index = 3, visible = true, title = "حداکثر مصرف" };
        public static readonly RationColumn column_nutrition_percentage = new RationColumn { label = -4d, index = 4, visible = true, title = "درصد" };

        public static readonly List<RationColumn> rationNeedColumns = new List<RationColumn>
        {
            column_need_name, column_need_min, column_need_max, column_need_satisfied, column_need_value
        };
        public static readonly List<RationColumn> rationNutritionColumns = new List<RationColumn>
        {
            column_nutrition_name, column_nutrition_price, column_nutrition_limit_min, column_nutrition_limit_max, column_nutrition_percentage
        };
        #endregion

        /// <summary>
        /// The MinWidth that the energy columns of the solve page open to.
        /// </summary>
        public static readonly double Width_dtg_edr = 200;

        public enum RESULT_COLORS
        {
            RED,
            GREEN,
            YELLOW,
            PURPLE
        }

        public enum SolverModelStatus
        {
            MinGreaterThanMax,
            NegativeLimit,
            NecessaryColumnIsNotExist
        }

        /// <summary>
        /// Digits after the decimal point, whatever the thread culture: 2.5 gives 1, 0.125 gives
        /// 3 and 3 gives 0.
        /// </summary>
        public static int CountDecimalPlaces(double value)
        {
            // decimal keeps the double's 15 significant digits and never writes an exponent.
            string text = ((decimal)value).ToString(CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return point < 0 ? 0 : text.Length - point - 1;
        }

        /// <summary>
        /// The demo tables stay encoded: by the owner's rule nothing here decodes them, so every
        /// call throws.
        /// </summary>
        public static DataTable Deserial(byte[] data)
        {
            throw new NotSupportedException("The demo tables stay encoded.");
        }
    }
}
