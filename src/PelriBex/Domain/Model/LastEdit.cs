namespace PelriBex.Domain.Model
{
    /// <summary>
    /// Holds the value last entered in the economic feeds' analyses grid.
    /// </summary>
    public static class LastEdit
    {
        public static string text;
    }
}
