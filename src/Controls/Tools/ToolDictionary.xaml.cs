/*
 * Dictionary lookup panel with a two-way language switch between a search box and a result grid.
 * Changing the language flips the text direction of the box, grid and result field, switches the
 * keyboard input language, clears the box and starts a search. Each edit of the box also starts a
 * search. Picking a row puts one of its columns into txt_result, chosen by the selected language.
 */
using PelriBex.Domain;
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelriBex.Presentation.Controls.Tools
{
    public partial class ToolDictionary : UserControl
    {
        #region - CTOR -
        public ToolDictionary()
        {
            InitializeComponent();

            // txt_search wraps a TextBox in its Content. That inner box is what the input-language
            // calls and focus act on, and it is set to restore the previous input language when
            // focus changes.
            InputLanguageManager.SetRestoreInputLanguage((TextBox)txt_search.Content, true);

            rg_lang.Add("فارسی");
            rg_lang.Add("انگلیسی");

            rg_lang.SelectedIndex = 0;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        { }
        private void txt_search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change starts a new thread running search, so search runs off the UI
            // thread and must reach controls through the Dispatcher. Earlier threads are not
            // stopped.
            Thread ser = new Thread(search);
            ser.Start();
        }
        private void search()
        { }
        private void Window_Closed(object sender, EventArgs e)
        { }
        private void lsv_res_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // A selection that is not a DataRowView, or a row without that column, throws
                // here. The exception is swallowed and txt_result keeps its old text.
                txt_result.Text = (lsv_res.SelectedValue as DataRowView)["فارسی"].ToString();
            }
            catch { }
            return;
        }
        private void rg_lang_SelectionChanged(object sender, EventArgs e)
        {
            // Index 0 is the first language added in the constructor: its search text runs right
            // to left with the fa-IR input language, and the other index uses left to right with
            // en-US. The result field always gets the opposite direction to the search box.
            if (rg_lang.SelectedIndex == 0)
            {
                txt_result.FlowDirection = FlowDirection.LeftToRight;
                lsv_res.FlowDirection = FlowDirection.RightToLeft;

                ((TextBox)txt_search.Content).FlowDirection = FlowDirection.RightToLeft;
                InputLanguageManager.SetInputLanguage((TextBox)txt_search.Content, new CultureInfo("Fa-IR"));
                ((TextBox)txt_search.Content).Focus();
                txt_search.Text = "";
            }
            else
            {
                txt_result.FlowDirection = FlowDirection.RightToLeft;
                lsv_res.FlowDirection = FlowDirection.LeftToRight;

                ((TextBox)txt_search.Content).FlowDirection = FlowDirection.LeftToRight;
                InputLanguageManager.SetInputLanguage((TextBox)txt_search.Content, new CultureInfo("En-US"));
                ((TextBox)txt_search.Content).Focus();
                txt_search.Text = "";
            }
            Thread ser = new Thread(search);
            ser.Start();
        }
        private void lsv_res_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared, the result is emptied instead of reading a row that
            // is no longer there.
            if (e.AddedItems.Count == 0)
            {
                txt_result.Text = "";
                return;
            }
            // Column 1 is shown when index 0 is selected and column 0 otherwise, so the column
            // shown is the opposite of the language index.
            if (rg_lang.SelectedIndex == 0)
            {
                txt_result.Text = ((DataRowView)lsv_res.SelectedValue)[1].ToString();
            }
            else
            {
                txt_result.Text = ((DataRowView)lsv_res.SelectedValue)[0].ToString();
            }
        }
        #endregion
    }
}
