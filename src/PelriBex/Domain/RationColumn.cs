namespace PelriBex.Domain
{
    /// <summary>
    /// A column of the solve page's ration tables. Row 0 of each table is its label row, which
    /// holds every column's label; the label's runtime type is the column's data type.
    /// </summary>
    public class RationColumn
    {
        public object label { get; set; }
        /// <summary>
        /// Position among the visible columns, 0 to n-1.
        /// </summary>
        public int index { get; set; }
        public bool visible { get; set; }
        /// <summary>
        /// Column name and grid header.
        /// </summary>
        public string title { get; set; }
    }
}
