/*
 * Event data naming the ItemView the event concerns; the item is not checked for null.
 */
using System;

namespace AlneNex.Windows.Forms.Mobile
{
	public class ItemEventArgs : EventArgs
	{
		ItemView m_item;

		public ItemEventArgs(ItemView item)
		{
            m_item = item;
        }

		public ItemView Item
		{
			get { return m_item; }
		}
	}
}
