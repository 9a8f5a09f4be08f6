/*
 * Picks, from a set of images, the one that best suits the space available: the widest image that
 * fits, or else the narrowest. The Image getter makes this choice against the size of
 * RelativeRectangle and caches the result until that size or the image set changes. The
 * preferred-size overrides make the same choice against a single given width or height and report
 * the chosen image's other dimension.
 */
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
	public class ClosestImageField : ImageField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClosestImageField"/> class.
		/// </summary>
		/// <param name="images">The images.</param>
		public ClosestImageField(Image[] images) : base(null)
		{
			this.Images = images;
		}

		private Size m_currentSize;
		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		/// <value>The image.</value>
		public override Image Image
		{
			get { 
				// Recomputes only when the layout size differs from the cached size. For images of
				// 16x16, 32x32 and 48x48 in a 40x40 area, 32x32 is the widest that fits in both
				// dimensions. In a 10x10 area none fits, so the narrowest, 16x16, is used.
				if (this.RelativeRectangle.Size != m_currentSize)
				{
					m_currentSize = this.RelativeRectangle.Size;
					Image biggerImage = null;
					Image smallerImage = null;
					foreach (Image image in this.Images)
					{
						if ((image.Width <= m_currentSize.Width) && 
							(image.Height <= m_currentSize.Height))
						{
							if ((biggerImage == null) || (biggerImage.Width < image.Width))
								biggerImage = image;
						}

						// The narrowest image is tracked only while nothing has fitted yet; once a
						// fitting image exists, it wins.
						if (biggerImage == null)
						{
							if ((smallerImage == null) || (image.Width < smallerImage.Width))
								smallerImage = image;
						}
					}

					base.Image = biggerImage ?? smallerImage;
				}

				return base.Image;
			}
			// Assignments are ignored; the image always comes from Images.
			set
			{
				//no implementation here!
			}
		}

		private Image[] m_images;
		/// <summary>
		/// Gets or sets the images.
		/// </summary>
		/// <value>The images.</value>
		public virtual Image[] Images
		{
			get { return m_images; }
			set 
			{
				if (value != m_images)
				{
					m_images = value;
					// Resetting the cached size makes the next Image get choose again from the new
					// set.
					m_currentSize = Size.Empty;
				}
			}
		}

		protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width)
		{
			// Returns 0 when ResizeToLayout is set, there are no images, the width is 0 or the set
			// is empty. With images 16, 32 and 48 wide and a width of 40, the 32-wide image is
			// chosen: width becomes 32 and its height is returned.
			if (!this.ResizeToLayout && (this.Images != null) && (width != 0))
			{
				Image biggerImage = null;
				Image smallerImage = null;
				foreach (Image image in this.Images)
				{
					if (image.Width <= width)
					{
						if ((biggerImage == null) || (biggerImage.Width < image.Width))
							biggerImage = image;
					}

					if (biggerImage == null)
					{
						if ((smallerImage == null) || (image.Width < smallerImage.Width))
							smallerImage = image;
					}
				}

				if (biggerImage != null)
				{
					width = biggerImage.Width;
					return biggerImage.Height;
				}
				else if (smallerImage != null)
				{
					width = smallerImage.Width;
					return smallerImage.Height;
				}
			}
			
			return 0;
		}

		protected override int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height)
		{
			// Same choice as GetPreferredHeight with the roles of width and height swapped: height
			// is narrowed to the chosen image's height and its width is returned.
			if (!this.ResizeToLayout && (this.Images != null) && (height != 0))
			{
				Image biggerImage = null;
				Image smallerImage = null;
				foreach (Image image in this.Images)
				{
					if (image.Height <= height)
					{
						if ((biggerImage == null) || (biggerImage.Height < image.Height))
							biggerImage = image;
					}

					if (biggerImage == null)
					{
						if ((smallerImage == null) || (image.Height < smallerImage.Height))
							smallerImage = image;
					}
				}

				if (biggerImage != null)
				{
					height = biggerImage.Height;
					return biggerImage.Width;
				}
				else if (smallerImage != null)
				{
					height = smallerImage.Height;
					return smallerImage.Width;
				}
			}

			return 0;
		}
	}
}
