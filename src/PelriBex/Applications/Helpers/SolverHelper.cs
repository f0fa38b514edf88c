/*
 * Treats the first row of a DataTable as a row of labels and matches those labels against
 * RationColumn entries, each with a label, title, target index and visible flag. firstRowIsLabel
 * tests whether row 0 holds any known label. createIfNotExistLabelRow uses that test to either
 * complete the existing label row or insert a new one at position 0. RationColumnArrangement then
 * removes columns whose label is DBNull, hidden or unknown, moves visible ones to their index, and
 * renames them to their titles.
 */
using PelriBex.Domain;

using System.Data;
using System.Linq;

namespace PelriBex.Applications.Helpers
{
    public class SolverHelper
    {
        /// <summary>
        /// Works in place on dt. Example: row 0 labels [y, x], with x visible at index 0 and y
        /// visible at index 1. At j 0, y moves to ordinal 1 and the scan restarts. Both are then at
        /// their indexes, and on reaching the last column both are renamed.
        /// </summary>
        public static void RationColumnArrangement(DataTable dt, System.Collections.Generic.List<RationColumn> rationColumns)
        {
            if (dt.Rows.Count <= 0)
                return;

            for (int j = 0; j < dt.Columns.Count; j++)
            {
                // DataRow cells are read by current ordinal, so after a move or removal row[j]
                // holds whatever label now sits at position j.
                DataRow row = dt.Rows[0];

                if (row[j] == System.DBNull.Value)
                {
                    dt.Columns.RemoveAt(j);
                    // Every removal or move shifts ordinals, so the scan starts over at column 0 after the
                    // loop's increment.
                    j = -1;
                }
                else
                {
                    foreach (var rcolumn in rationColumns)
                    {
                        // Returns at once, skipping the renaming, when a visible column's target
                        // index is not a column of the table.
                        if (rcolumn.visible && dt.Columns.Count <= rcolumn.index)
                        {
                            return;
                        }

                        if (rcolumn.visible && row[j].Equals(rcolumn.label) && j != rcolumn.index)
                        {
                            dt.Columns[j].SetOrdinal(rcolumn.index);
                            j = -1;
                            break;
                        }
                        else if (!rcolumn.visible && row[j].Equals(rcolumn.label))
                        {
                            dt.Columns.RemoveAt(j);
                            j = -1;
                            break;
                        }
                        else if (!rationColumns.Any(c => row[j].Equals(c.label)))
                        {
                            dt.Columns.RemoveAt(j);
                            j = -1;
                            break;
                        }
                    }
                }

                // Renaming runs only when the scan reaches the last column without restarting.
                // After a restart j + 1 is 0, which equals the count only for an empty table.
                if (j + 1 == dt.Columns.Count)
                {
                    for (int i = 0; i < row.Table.Columns.Count; i++)
                    {
                        foreach (var rcolumn in rationColumns)
                        {
                            if (rcolumn.visible && row[i].Equals(rcolumn.label) && i == rcolumn.index)
                            {
                                // A title already used by another column throws
                                // DuplicateNameException, which is swallowed. The column keeps its
                                // name and the remaining entries are still tried.
                                try
                                {
                                    dt.Columns[i].ColumnName = rcolumn.title;
                                    break;
                                }
                                catch (System.Data.DuplicateNameException)
                                {

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when row 0 was already a label row and has only been completed. Otherwise
        /// it returns the newly inserted label row, so callers must handle null.
        /// </summary>
        public static DataRow createIfNotExistLabelRow(DataTable dt, System.Collections.Generic.List<RationColumn> columns)
        {
            DataRow lblRow;

            if (dt.Rows.Count > 0)
            {
                bool isLabelRow = firstRowIsLabel(dt, columns);
                if (isLabelRow)
                {
                    foreach (var column in columns)
                    {
                        if (column.visible)
                        {
                            DataRow labelrow = dt.Rows[0];

                            bool isColumnNameExist = false;
                            for (int i = 0; i < labelrow.Table.Columns.Count; i++)
                            {
                                isColumnNameExist = labelrow[i].Equals(column.label);
                                if (isColumnNameExist)
                                    break;
                            }

                            if (!isColumnNameExist)
                            {
                                dt.Columns.Add(column.title, column.label.GetType());
                                dt.Columns[column.title].SetOrdinal(column.index);
                                dt.Rows[0][column.index] = column.label;
                            }
                        }
                    }

                    return null;
                }
            }

            lblRow = dt.NewRow();
            try
            {
                foreach (var column in columns)
                {
                    if (column.visible)
                    {
                        // If the index is more than one past the last column, SetOrdinal throws
                        // ArgumentOutOfRangeException, which the catch below absorbs.
                        if (dt.Columns.Count - 1 < column.index)
                        {
                            dt.Columns.Add(column.title, column.label.GetType());
                            dt.Columns[column.title].SetOrdinal(column.index);
                        }
                        lblRow[column.index] = column.label;
                    }
                }
            }
            catch (System.ArgumentException)
            {
            }
            // An ArgumentException stops the filling of the remaining labels, but the partly
            // filled row is still inserted.
            dt.Rows.InsertAt(lblRow, 0);

            return lblRow;
        }

        /// <summary>
        /// One matching cell is enough, so a single data cell equal to any label makes row 0 count
        /// as a label row.
        /// </summary>
        public static bool firstRowIsLabel(DataTable dt, System.Collections.Generic.List<RationColumn> columns)
        {
            bool state = false;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    state = columns.AsEnumerable().Any(c => c.label.Equals(dt.Rows[0][i].ToString()));
                    if (state == true)
                    {
                        break;
                    }
                }
            }
            return state;
        }
    }
}
