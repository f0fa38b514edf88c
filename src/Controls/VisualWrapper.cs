using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;

namespace PelriBex.Presentation.Controls {

    /// <summary>
    /// أبزار ساده برای استفاده گرافیک های ترسیمی با استفاده از دستور دیداوینگ
    /// </summary>
    [ContentProperty("Child")]
	public class VisualWrapper<T> : FrameworkElement where T : Visual
	{

		T _child;
		
		/// <summary>
        /// نمودار گرافیکی
        /// </summary>
		public T Child
		{
			get { return _child; }
			// Moves the old visual out of this element's visual tree before adding the new one, so
			// only one child is ever attached.
			set
			{
				if (_child != null) {
					RemoveVisualChild(_child);
				}
				_child = value;
				if (_child != null) {
					AddVisualChild(_child);
				}
			}
		}
		
		/// <summary>
		/// The only valid index is 0, and only when a child is set.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			if (_child != null && index == 0) {
				return _child;
			}
			else
			{
				throw new ArgumentOutOfRangeException("index");
			}
		}
		
		/// <summary>
        /// گرفتن تعداد نمودار موجود
        /// </summary>
		protected override int VisualChildrenCount
		{
			get
			{
				if (_child != null)
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
		}
	}

    public class VisualWrapper : VisualWrapper<Visual> {}
}
