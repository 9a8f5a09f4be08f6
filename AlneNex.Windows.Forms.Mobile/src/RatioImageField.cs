/*
 * Sizes an image field to a fixed width-to-height ratio instead of the image's own proportions.
 */
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
	public class RatioImageField : ImageField
	{
		public RatioImageField(float ratio, Image image) : base(image)
		{
			this.Ratio = ratio;
		}

		private float ratio;
		public float Ratio
		{
			get { return ratio; }
			private set { ratio = value; }
		}

		protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width)
		{
			// Ratio is width divided by height: with a ratio of 1.5, a width of 90 gives a height
			// of 60, and the cast truncates any fraction. With ResizeToLayout set or a zero width,
			// ImageField's own sizing is used.
			if (!this.ResizeToLayout && (width != 0))
				return (int)(width / this.Ratio);
			else
				return base.GetPreferredHeight(args, view, ref width);
		}

		protected override int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height)
		{
			// With a ratio of 1.5, a height of 60 gives a width of 90.
			if (!this.ResizeToLayout && (height != 0))
				return (int)(height * this.Ratio);
			else
				return base.GetPreferredWidth(args, view, ref height);
		}
	}
}
