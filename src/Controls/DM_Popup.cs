/*
 * Holds one selectable option (an integer id, a tag string, header text, a checked flag and a
 * radio group name) and raises PropertyChanged for each property assignment so bound views can
 * refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PelriBex.Presentation.Controls
{
    public class DM_Popup : INotifyPropertyChanged
    {
        private int _id;
        private string _tag;
        private string _header;
        private bool _isChecked;

        // گروه مشترک برای RadioButton ها
        private string _groupName = "DynamicRadioGroup";

        public int Id
        {
            get => _id;
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one; the other setters behave the same way.
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Tag
        {
            get => _tag;
            set
            {
                _tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }

        public string Header
        {
            get => _header;
            set
            {
                _header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        public string GroupName
        {
            get => _groupName;
            set
            {
                _groupName = value;
                OnPropertyChanged(nameof(GroupName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass the name explicitly with nameof, so the CallerMemberName default only
        /// applies when a caller omits it; with no subscriber the null-conditional call raises
        /// nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
