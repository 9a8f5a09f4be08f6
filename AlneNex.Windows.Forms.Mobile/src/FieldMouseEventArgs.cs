/*
 * Mouse event data tied to a Field, carrying a second coordinate pair next to MouseEventArgs' own
 * X and Y.
 */
using System;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	public class FieldMouseEventArgs : MouseEventArgs
	{
		private Field field;
		private int relativeX;
		private int relativeY;

		/// <summary>
		/// Passes a click count of 1 and a wheel delta of 0 to MouseEventArgs. A null field throws
		/// ArgumentNullException.
		/// </summary>
		public FieldMouseEventArgs(Field field, MouseButtons buttons, int x, int y, int relativeX, int relativeY) :
			base(buttons, 1, x, y, 0)
		{
			if (field == null) throw new ArgumentNullException("field");
			this.Field = field;
			this.RelativeX = relativeX;
			this.RelativeY = relativeY;
		}

		public Field Field
		{
			get { return field; }
			private set { field = value; }
		}

		public int RelativeX
		{
			get { return relativeX; }
			private set { relativeX = value; }
		}

		public int RelativeY
		{
			get { return relativeY; }
			private set { relativeY = value; }
		}
	}
}
