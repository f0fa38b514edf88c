/*
 * Wraps a TextBox inside a GroupBox and adds a numeric mode, a password mode and a bindable
 * TextContent. In numeric mode a PreviewTextInput filter rejects any keystroke that would leave
 * the text unparseable, too long or out of range, and Number reads the text back as a double.
 * Setting IsPassword to true swaps the Content for a PasswordBox, after which the members that
 * cast Content to TextBox no longer apply. TextChanged relays the inner box's routed text-change
 * event, so handlers can be attached to this control.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for GTextBox.xaml
    /// </summary>
    public partial class GTextBox : GroupBox, INotifyPropertyChanged
    {
        bool isNumber = false;
        bool isPassword = false;
        /// <summary>
        /// Records that IsNumber has been assigned, whatever the value, so a second assignment
        /// throws.
        /// </summary>
        bool once = false;
        /// <summary>
        /// Margin for the PasswordBox; it is kept here so that it applies whether PassPos is set
        /// before or after IsPassword.
        /// </summary>
        Thickness passPos;

        /// <summary>
        /// Turning returns on also turns wrapping on, and turning them off turns wrapping off, so
        /// multi-line entry always wraps.
        /// </summary>
        public bool AcceptReturm
        {
            get
            {
                return ((TextBox)Content).AcceptsReturn;
            }

            set
            {
                ((TextBox)Content).AcceptsReturn = value;
                if (value)
                {
                    ((TextBox)Content).TextWrapping = TextWrapping.Wrap;
                }
                else
                {
                    ((TextBox)Content).TextWrapping = TextWrapping.NoWrap;
                }
            }
        }
        public Thickness PassPos { get => passPos; set { passPos = value; if (Content is PasswordBox passbox) passbox.Margin = passPos; } }
        public bool IsNumber
        {
            get
            {
                return isNumber;
            }
            set
            {
                if (once)
                {
                    throw new Exception("IsNumber property can only be set once");
                }

                once = true;
                isNumber = value;
                // Numeric mode centres the text, forces left-to-right, installs the keystroke
                // filter, and moves the box 1 unit down by adding to the top margin and taking
                // from the bottom.
                if (isNumber)
                {
                    ((TextBox)Content).TextAlignment = TextAlignment.Center;
                    ((TextBox)Content).FlowDirection = FlowDirection.LeftToRight;
                    ((TextBox)Content).PreviewTextInput += GTextBox_PreviewTextInput;
                    ((TextBox)Content).Margin = new Thickness(((TextBox)Content).Margin.Left,
                        ((TextBox)Content).Margin.Top + 1, ((TextBox)Content).Margin.Right,
                        ((TextBox)Content).Margin.Bottom - 1);

                }
            }
        }
        public bool IsPassword
        {
            get
            {
                return isPassword;
            }
            set
            {
                // Assigning false does nothing, and true cannot be undone: the TextBox is replaced
                // by a PasswordBox limited to 12 characters, using the current Foreground for both
                // text and caret.
                if (value)
                {
                    isPassword = value;
                    Content = new PasswordBox()
                    {
                        CaretBrush = Foreground,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        Foreground = Foreground,
                        MaxLength = 12,
                        Margin = passPos,
                        BorderThickness = new Thickness(0),
                        Background = System.Windows.Media.Brushes.Transparent,
                        BorderBrush = System.Windows.Media.Brushes.Transparent,
                        FocusVisualStyle = null
                    };
                }
            }
        }

        void GTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // double.TryParse accepts leading and trailing white space, so a space would otherwise
            // pass the parse test below.
            if (e.Text == " ")
            {
                e.Handled = true;
                return;
            }

            // Counts the characters that remain after the selection is replaced, plus the typed text.
            if (((TextBox)sender).Text.Length - ((TextBox)sender).SelectionLength + e.Text.Length > MaxNumDigits)
            {
                e.Handled = true;
                return;
            }

            // Builds the text as it would be after this input and rejects it if it does not parse,
            // e.g. "12" with "a" typed. A lone minus sign is let through to start a negative number.
            string newText = ((TextBox)sender).Text.Remove(((TextBox)sender).SelectionStart,
                ((TextBox)sender).SelectionLength).Insert(((TextBox)sender).SelectionStart, e.Text);
            if (!double.TryParse(newText, out double num) && newText != "-")
            {
                e.Handled = true;
                return;
            }

            // After a lone "-", the failed parse leaves num at 0, and that is the value these
            // range tests then see.
            if (num > MaxNum)
            {
                e.Handled = true;
                return;
            }

            // Only a negative entry below MinNum is rejected as it is typed: more digits can raise a
            // partial positive entry such as "5" above a MinNum of 10, but not a negative one.
            if (num < MinNum && num < 0)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Counts every character, sign and decimal point included: with the default of 7,
        /// "-123456" is already full.
        /// </summary>
        public double MaxNumDigits { get; set; } = 7;
        public double MaxNum { get; set; } = 100000;
        public double MinNum { get; set; } = -100000;
        /// <summary>
        /// Reads 0 when numeric mode is off or when the text does not parse, for example when it is
        /// empty or "-". Setting is ignored unless numeric mode is on.
        /// </summary>
        public double Number
        {
            get
            {
                if (isNumber)
                {
                    double.TryParse(((TextBox)Content).Text, out double num);
                    return num;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (isNumber)
                {
                    ((TextBox)Content).Text = value.ToString();
                }
            }
        }
        public string Text
        {
            get
            {
                return ((TextBox)Content).Text;
            }
            set
            {
                ((TextBox)Content).Text = value;
            }
        }
        /// <summary>
        /// Registered to bind two-way by default; SetText copies each new value into the inner text
        /// box.
        /// </summary>
        public string TextContent
        {
            get { return (string)GetValue(TextContentProperty); }
            set { SetValue(TextContentProperty, value); }
        }
        /// <summary>
        /// TextContentProperty's change callback: shows the new value in the inner TextBox.
        /// </summary>
        private static void SetText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GTextBox gTextbox)
            {
                gTextbox.textbox.Text = e.NewValue as string;
            }
        }
        public static readonly DependencyProperty TextContentProperty = DependencyProperty.Register("TextContent", typeof(string), typeof(GTextBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SetText));
        /// <summary>
        /// Binds the inner box's Foreground to this control's, so the text colour follows changes
        /// made on the GroupBox.
        /// </summary>
        public GTextBox()
        {
            InitializeComponent();
            ((TextBox)Content).SetBinding(ForegroundProperty, new System.Windows.Data.Binding("Foreground") 
            { Source = this });
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName = "")
        {
            //Will only run if it's not null:
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
        /// <summary>
        /// TextBoxBase.TextChangedEvent bubbles, so changes in the inner box reach handlers
        /// registered on this GroupBox through AddHandler.
        /// </summary>
        public event TextChangedEventHandler TextChanged
        {
            add          { this.AddHandler(TextBoxBase.TextChangedEvent, value); }
            remove       { this.RemoveHandler(TextBoxBase.TextChangedEvent, value); }
        }
    }
}
