/*
 * User control that shows a message text and its date, with a Read flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelriBex.Presentation.Controls
{
    /// <summary>
    /// Interaction logic for Message.xaml
    /// </summary>
    public partial class Message : UserControl
    {
        public Message()
        {
            InitializeComponent();
        }
        public bool Read
        {
            get
            {
                return (bool)GetValue(ReadProperty);
            }
            set
            {
                SetValue(ReadProperty, value);
            }
        }
        public string Text
        {
            get { return txt_Message.Text; }
            set { txt_Message.Text = value; }
        }
        public string Date
        {
            get { return txt_Date.Text; }
            set { txt_Date.Text = value; }
        }
        /// <summary>
        /// A dependency property, so Read can be bound and styled; it defaults to false.
        /// </summary>
        public static readonly DependencyProperty ReadProperty = 
        DependencyProperty.Register("Read", typeof(bool), typeof(Message));
    }
}
