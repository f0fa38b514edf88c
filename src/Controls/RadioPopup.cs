/*
 * A header with a popup listing the Items as radio options. Hovering the header opens the popup;
 * leaving either the header or the popup starts a 250 ms timer that closes it, and entering either
 * one again stops the timer, so the pointer can cross between them. Radio_Checked maps a checked
 * radio back to its item by header text and assigns SelectedItem, which raises SelectionChanged.
 * SetItems and the SelectedIndex setter keep the items' IsChecked flags in line with SelectedItem.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace PelriBex.Presentation.Controls
{
    public partial class RadioPopup : UserControl
    {
        private readonly DispatcherTimer _closeTimer;
        private const int CloseDelayMs = 250;

        public event System.EventHandler SelectionChanged;

        // Header
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(string), typeof(RadioPopup),
                new PropertyMetadata("گزینه ها"));
        public string Header { get => (string)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        // Hint
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.Register(nameof(Hint), typeof(string), typeof(RadioPopup),
                new PropertyMetadata("توضیحات"));
        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }

        // SelectedItem
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(DM_Popup), typeof(RadioPopup),
                new PropertyMetadata(new DM_Popup { Id = -1 }));
        public DM_Popup SelectedItem
        {
            get => (DM_Popup)GetValue(SelectedItemProperty);
            set
            {
                SetValue(SelectedItemProperty, value);
                // Raised in the CLR wrapper, so it fires for code that assigns this property, even
                // with the same value, but not when SetValue is called directly.
                SelectionChanged?.Invoke(this, new System.EventArgs());
            }
        }

        public ObservableCollection<DM_Popup> Items { get; } = new ObservableCollection<DM_Popup>();

        public RadioPopup()
        {
            InitializeComponent();

            // A DispatcherTimer is created stopped and ticks on the UI thread.
            _closeTimer = new DispatcherTimer { Interval = System.TimeSpan.FromMilliseconds(CloseDelayMs) };
            _closeTimer.Tick += CloseTimer_Tick;
        }

        #region Hover همگام: هدر و پاپ‌آپ یک کنترل هستند
        private void Header_MouseEnter(object sender, MouseEventArgs e)
        {
            _closeTimer.Stop();
            Popup.IsOpen = true;
        }
        private void Header_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimer();
        }
        private void Popup_MouseEnter(object sender, MouseEventArgs e)
        {
            _closeTimer.Stop();
        }
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimer();
        }

        private void StartCloseTimer()
        {
            // Stopping before starting restarts the full 250 ms countdown instead of keeping time
            // already elapsed.
            _closeTimer.Stop();
            _closeTimer.Start();
        }

        private void CloseTimer_Tick(object sender, System.EventArgs e)
        {
            if (sender == null) return;
            // Stopping here makes each leave produce one close rather than a repeating tick.
            _closeTimer.Stop();
            Popup.IsOpen = false;
        }
        #endregion

        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton rb)
            {
                // Finds the item by its header text, so headers should be unique; First throws if
                // none matches. The radio of the item already selected is checked when the popup
                // first builds its radios; that is no new choice.
                var item = Items.First(c => c.Header == rb.Content.ToString());
                if (item != SelectedItem)
                    SelectedItem = item;
            }
        }

        #region APIهای قبلی
        public int Count => Items.Count;
        public string SelectedContent => SelectedItem?.Header;
        /// <summary>
        /// Reads -1 from the default item until an item is selected.
        /// </summary>
        public int SelectedId => SelectedItem.Id;

        /// <summary>
        /// Replaces all items, then selects the first one flagged IsChecked. If none is flagged,
        /// SelectedItem keeps its old value, which may no longer be in Items, so SelectedIndex then
        /// reads -1.
        /// </summary>
        public void SetItems(params DM_Popup[] values)
        {
            Items.Clear();
            foreach (var item in values)
            {
                Items.Add(item);
            }

            DM_Popup matchedValue = Items.Where(c => c.IsChecked).FirstOrDefault();
            if (matchedValue != null)
                SelectedIndex = Items.IndexOf(matchedValue);
        }

        /// <summary>
        /// Appends only; selection and IsChecked flags are left unchanged.
        /// </summary>
        internal void Add(DM_Popup dM_Popup)
        {
            Items.Add(dM_Popup);
        }

        public int SelectedIndex
        {
            // IndexOf returns -1 when SelectedItem is not among Items, such as the default item.
            get => Items.IndexOf(SelectedItem);
            set
            {
                // Out-of-range values are ignored, e.g. 3 with three items. Otherwise all flags
                // are cleared, exactly one is set, and the assignment raises SelectionChanged.
                if (Items.Count > value && value > -1)
                {
                    foreach (var item in Items)
                        item.IsChecked = false;
                    Items[value].IsChecked = true;
                    SelectedItem = Items[value];
                }
            }
        }
        #endregion
    }
}
