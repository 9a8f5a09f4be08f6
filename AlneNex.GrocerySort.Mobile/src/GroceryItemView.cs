/*
 * Draws one grocery item as a list row: its name, plus its notes in smaller gray text at the
 * bottom when there are any. A bought item is grayed and struck by a slightly sloping line. The
 * line's ends are picked at random once and kept between paints, so the stroke does not jump on
 * each repaint. Listening to the item's PropertyChanged lets a change of Bought redraw the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	class GroceryItemView: ItemView {
		/// <summary>
		/// Offsets of the strike line's ends from the top of the paint rectangle; zero in
		/// m_scratchLeft means no offsets have been picked yet.
		/// </summary>
		private int m_scratchLeft;
		private int m_scratchRight;

		public GroceryItemView(GroceryItem item)
			: base(item.Name, ContentAlignmentEx.MiddleLeft, 2f) {
			if (item == null) {
				throw new ArgumentNullException("item");
			}
			this.Item = item;
			Item.PropertyChanged += GroceryItem_PropertyChanged;
		}

		public GroceryItem Item { get; private set; }

		/// <summary>
		/// Drops the cached image so the next paint uses the item's current values.
		/// </summary>
		public void Refresh() {
			FlushImageCache();
			Invalidate();
		}

		protected override void DrawTopLayer(TemplatedPaintEventArgs e) {
			Rectangle paintRectangle = ClientRectangle;
			// Insets the text a third of a line height at the sides and a sixth at top and bottom.
			paintRectangle.Inflate(-LineHeight / 3, -LineHeight / 6);

			e.StringFormat.FormatFlags = StringFormatFlags.NoWrap;
			e.StringFormat.Alignment = StringAlignment.Near;

			Brush fillBrush = Item.Bought ? ImageCache.GrayBrush : e.ForegroundBrush; 
			// With no notes the name is centred vertically; otherwise the name goes at the top and
			// the notes at the bottom.
			if (Item.Notes.Length == 0) {
				e.StringFormat.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString(Item.Name, e.NormalFont, fillBrush, paintRectangle, e.StringFormat);
			} else {
				e.StringFormat.LineAlignment = StringAlignment.Near;
				e.Graphics.DrawString(Item.Name, e.NormalFont, fillBrush, paintRectangle, e.StringFormat);
				e.StringFormat.LineAlignment = StringAlignment.Far;
				e.Graphics.DrawString(Item.Notes, e.SmallFont, ImageCache.GrayBrush, paintRectangle, e.StringFormat);
			}

			if (Item.Bought) {
				if (m_scratchLeft == 0) {
					// E.g. height 30 and LineHeight 16: (30-8)/2 = 11 plus 0..7 gives a left end
					// of 11..18, and the right end lies 2 to 5 pixels higher.
					m_scratchLeft = ((paintRectangle.Height - LineHeight / 2) / 2) + mg_random.Next(LineHeight / 2);
					m_scratchRight = m_scratchLeft - mg_random.Next(LineHeight / 4) - 2;
				}
				using (Pen scratchPen = new Pen(Parent.ForeColor, LineHeight / 6)) {
					e.Graphics.DrawLine(scratchPen, paintRectangle.Left, paintRectangle.Top + m_scratchLeft, paintRectangle.Right,
						paintRectangle.Top + m_scratchRight);
				}
			}
		}

		/// <summary>
		/// One shared generator, so rows built at the same moment still get different lines.
		/// </summary>
		static Random mg_random = new Random();
		#region Event handlers

		private void GroceryItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if (e.PropertyName == "Bought") {
				// Clearing the offset makes a fresh random line the next time the item is bought.
				if (!Item.Bought) {
					m_scratchLeft = 0;
				}
				FlushImageCache();
				Invalidate();
			}
		}

		#endregion
	}
	
}
