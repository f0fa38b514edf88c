using System.Globalization;

namespace PelriBex.Applications.Controllers.Utils
{
    /// <summary>
    /// fa-IR with the Persian (solar) calendar, and "." as decimal separator, the separator the
    /// program's own numbers are written with.
    /// </summary>
    public class PersianCulture : CultureInfo
    {
        public PersianCulture() : base("fa-IR", false)
        {
            DateTimeFormat.Calendar = new PersianCalendar();
            NumberFormat.NumberDecimalSeparator = ".";
        }
    }
}
