/*
 * Shows a place as a list item with its name at middle left, using the base ItemView for the
 * drawing. For a place marked Virtual, it also draws a small gray "virtual" label in the item's
 * bottom-right corner, on top of the base layer.
 */
using System;
using System.Drawing;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
	internal class PlaceView : ItemView
	{
		Place m_place;

		public PlaceView(Place place)
			: base(place.Name, ContentAlignmentEx.MiddleLeft, 1.5f)
		{
			if (place == null)
				throw new ArgumentNullException("place");

			m_place = place;
		}

		public Place Place
		{
			get { return m_place; }
		}

		protected override void DrawTopLayer(TemplatedPaintEventArgs e)
		{
			base.DrawTopLayer (e);

			if (Place.Virtual)
			{
				// Draw place type in bottom right corner

				Rectangle rc = ClientRectangle;
				// Insets the text area by half a line height on each side and a quarter at top and
				// bottom. For example, a LineHeight of 20 gives 10 and 5 pixels; Far alignment on
				// both axes then puts the label at the bottom-right.
				rc.Inflate(-LineHeight / 2, -LineHeight / 4);

				e.StringFormat.Alignment = StringAlignment.Far;
				e.StringFormat.LineAlignment = StringAlignment.Far;

				e.Graphics.DrawString(
					"virtual",
					e.SmallFont,
					ImageCache.GrayBrush,
					rc,
					e.StringFormat
					);
			}
		}
	}
}
