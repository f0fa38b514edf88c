using PelriBex.Presentation;

using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Yes is the default value, so an unset result reads as Yes.
    /// </summary>
    public enum DialogBoxResult
    {
        Yes,
        No,
        Cancel,
        OK
    }

    /// <summary>
    /// YesNo is the default value, so an unset mode reads as YesNo.
    /// </summary>
    public enum DialogBoxMode
    {
        YesNo,
        YesNoCancel,
        TimerMessage,
        OK
    }
}
