/*
 * Adds the Point offset of an item slide to ItemEventArgs. The offset is fixed at construction
 * because its setter is private.
 */
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
	public class ItemSlideEventArgs : ItemEventArgs
	{
		private Point slidingOffset;

		public ItemSlideEventArgs(ItemView item, Point slidingOffset) : base(item)
		{
			this.SlidingOffset = slidingOffset;
		}

		public Point SlidingOffset
		{
			get { return slidingOffset; }
			private set { slidingOffset = value; }
		}
	}
}
