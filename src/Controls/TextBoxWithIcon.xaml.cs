/*
 * Defines the icon choices, Nothing or Search, for TextBoxWithIcon.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Controls
{
    public enum TextBoxIcon
    {
        Nothing,
        Search
    }
}
