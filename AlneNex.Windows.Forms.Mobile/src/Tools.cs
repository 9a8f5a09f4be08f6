/*
 * Static drawing helpers for the mobile controls. ClipRectangle trims one rectangle to another.
 * DrawTemplate paints a skin image as nine pieces: fixed corners, with edges and centre either
 * stretched or tiled into any rectangle. ResizeImage shrinks an image to fit a maximum size,
 * optionally keeping its proportions, and MeasureStringHeight reports the height of wrapped text.
 * The native declarations give access to coredll.dll's DrawText and GDI object calls.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	public static class Tools
	{
		#region Unsorted

        /// <summary>
        /// DrawText format flags, combined with bitwise OR into its uFormat argument.
        /// </summary>
        private const uint DT_TOP = 0x00000000;
        private const uint DT_LEFT = 0x00000000;
        private const uint DT_CENTER = 0x00000001;
        private const uint DT_RIGHT = 0x00000002;
        private const uint DT_VCENTER = 0x00000004;
        private const uint DT_BOTTOM = 0x00000008;
        private const uint DT_WORDBREAK = 0x00000010;
        private const uint DT_SINGLELINE = 0x00000020;
        private const uint DT_EXPANDTABS = 0x00000040;
        private const uint DT_TABSTOP = 0x00000080;
        private const uint DT_NOCLIP = 0x00000100;
        private const uint DT_EXTERNALLEADING = 0x00000200;
        private const uint DT_CALCRECT = 0x00000400;
        private const uint DT_NOPREFIX = 0x00000800;

        /// <summary>
        /// Laid out sequentially with four ints so it marshals as the native RECT that DrawText
        /// reads and writes by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] 
        private struct RECT 
        { 
            public int left; 
            public int top; 
            public int right; 
            public int bottom; 
        }

        [DllImport("coredll.dll", EntryPoint="DrawText")]
        private static extern int DrawText(IntPtr hDC, string lpString,
            int nCount, ref RECT lpRect, uint uFormat);

        [DllImport("coredll.dll", EntryPoint="SelectObject")]
        private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hGdiObject);

        /// <summary>
        /// Returns a GDI brush handle, which has to be released with DeleteObject.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern IntPtr CreateSolidBrush(int crColor);

        [DllImport("coredll.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

		#endregion Unsorted
		
		#region Clipping

        /// <summary>
        /// Left and top take the larger of the two rectangles' values, and right and bottom the
        /// smaller. For rect (0,0,100,50) and clip (10,10,50,50), the result is (10,10,50,40).
        /// Rectangles that do not overlap give a zero or negative width or height rather than an
        /// empty rectangle.
        /// </summary>
        public static Rectangle ClipRectangle(Rectangle rect, Rectangle clipRect)
        {
            int left = rect.Left < clipRect.Left ? clipRect.Left : rect.Left;
            int top = rect.Top < clipRect.Top ? clipRect.Top : rect.Top;
            
            return new Rectangle(left, top,
                rect.Right > clipRect.Right ? clipRect.Right - left : rect.Right - left,
                rect.Bottom > clipRect.Bottom ? clipRect.Bottom - top : rect.Bottom - top);
        }
		
		#endregion Clipping
		
		#region Templates

        /// <summary>
        /// Draws a template (skin).
        /// </summary>
        /// <param name="args">Arguments.</param>
        /// <param name="rectangle">The position and size of the template.</param>
        /// <remarks>Templates must be designed with the hot-spot outside of the margins.</remarks>
        public static void DrawTemplate(TemplatedPaintEventArgs args, Image template, Margin margins, bool horizontalStretch, bool verticalStretch, Rectangle rectangle)
        {
	        if (args == null) throw new ArgumentNullException("args");
	        if (template == null) throw new ArgumentNullException("template");

			// normalize margins
			int tl = Math.Min(margins.Left, template.Width), tr = Math.Min(margins.Right, template.Width);
			int tt = Math.Min(margins.Top, template.Height), tb = Math.Min(margins.Bottom, template.Height);
			// tc and tm are the template's centre width and height left between the clamped
			// margins. A 30x30 template with margins of 10 gives tc = tm = 10.
			int tc = Math.Max(0, template.Width - tl - tr);
			int tm = Math.Max(0, template.Height - tt - tb);

			//normalize margins
			int l = Math.Min(tl, rectangle.Width), r = Math.Min(tr, rectangle.Width);
			int t = Math.Min(tt, rectangle.Height), b = Math.Min(tb, rectangle.Height);
			// The margins are clamped again to the target rectangle. For a 100x40 target and
			// margins of 10, this gives l = r = t = b = 10, a centre width c of 80 and a centre
			// height m of 20. A target smaller than the margins crops the corners and leaves no
			// centre.
			int c = Math.Max(0, rectangle.Width - l - r), m = Math.Max(0, rectangle.Height - t - b);

			Rectangle dst = Rectangle.Empty, src = Rectangle.Empty;

			Graphics tg = Graphics.FromImage(template);
			// The template's Graphics and its HDC are held for the whole draw and released in the
			// finally block, even if a draw throws.
			System.IntPtr thdc = tg.GetHdc();
			try
			{
				//Corners
				CoreDll.BlendFunction blend = new CoreDll.BlendFunction(CoreDll.SourceConstantAlpha.Opaque);
				// Corners are copied at their natural size from the matching corners of the
				// template, so they never stretch.
				if ((l > 0) && (t > 0))
				{
					dst = new Rectangle(rectangle.Left, rectangle.Top, l, t);
					src = new Rectangle(0, 0, l, t);
					args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
				}

				if ((r > 0) && (t > 0))
				{
					dst = new Rectangle(rectangle.Left + rectangle.Width - r, rectangle.Top, r, t);
					src = new Rectangle(template.Width - r, 0, r, t);
					args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
				}

				if ((l > 0) && (b > 0))
				{
					dst = new Rectangle(rectangle.Left, rectangle.Top + rectangle.Height - b, l, b);
					src = new Rectangle(0, template.Height - b, l, b);
					args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
				}

				if ((r > 0) && (b > 0))
				{
					dst = new Rectangle(rectangle.Left + rectangle.Width - r, rectangle.Top + rectangle.Height - b, r, b);
					src = new Rectangle(template.Width - r, template.Height - b, r, b);
					args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
				}

				// The left edge is stretched to the middle height when verticalStretch is set.
				// Otherwise the source strip is copied into its own bitmap and painted with a
				// TextureBrush, which repeats it at its natural size.
				if ((l > 0) && (tm > 0) && (m > 0))
				{
					dst = new Rectangle(rectangle.Left, rectangle.Top + t, l, m);
					src = new Rectangle(0, tt, l, tm);

					if (verticalStretch)
					{
						args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
					}
					else
					{
						using (Bitmap tile = new Bitmap(src.Width, src.Height))
						{
							using (Graphics g = Graphics.FromImage(tile))
							{
								g.DrawImage(template, new Rectangle(0, 0, tile.Width, tile.Height), src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
							}

							using (TextureBrush brush = new TextureBrush(tile))
							{
								args.Graphics.FillRectangle(brush, dst);
							}
						}
					}
				}

				// The right edge is handled like the left, taken from the template's right margin
				// column.
				if ((r > 0) && (tm > 0) && (m > 0))
				{
					dst = new Rectangle(rectangle.Left + rectangle.Width - r, rectangle.Top + t, r, m);
					src = new Rectangle(template.Width - r, tt, r, tm);

					if (verticalStretch)
					{
						args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
					}
					else
					{
						using (Bitmap tile = new Bitmap(src.Width, src.Height))
						{
							using (Graphics g = Graphics.FromImage(tile))
							{
								g.DrawImage(template, new Rectangle(0, 0, tile.Width, tile.Height), src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
							}

							using (TextureBrush brush = new TextureBrush(tile))
							{
								args.Graphics.FillRectangle(brush, dst);
							}
						}
					}
				}

				// The top edge takes the template strip between the side margins and fills the
				// middle width, stretched or tiled according to horizontalStretch. The source
				// height is the clamped t, not tt.
				if ((t > 0) && (tc > 0) && (c > 0))
				{
					dst = new Rectangle(rectangle.Left + l, rectangle.Top, c, t);
					src = new Rectangle(tl, 0, tc, t);

					if (horizontalStretch)
					{
						args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
					}
					else
					{
						using (Bitmap tile = new Bitmap(src.Width, src.Height))
						{
							using (Graphics g = Graphics.FromImage(tile))
							{
								g.DrawImage(template, new Rectangle(0, 0, tile.Width, tile.Height), src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
							}

							using (TextureBrush brush = new TextureBrush(tile))
							{
								args.Graphics.FillRectangle(brush, dst);
							}
						}
					}
				}

				// The bottom edge is handled like the top, taken from the template's bottom rows.
				if ((b > 0) && (tc > 0) && (c > 0))
				{
					dst = new Rectangle(rectangle.Left + l, rectangle.Top + rectangle.Height - b, c, b);
					src = new Rectangle(tl, template.Height - b, tc, b);

					if (horizontalStretch)
					{
						args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
					}
					else
					{
						using (Bitmap tile = new Bitmap(src.Width, src.Height))
						{
							using (Graphics g = Graphics.FromImage(tile))
							{
								g.DrawImage(template, new Rectangle(0, 0, tile.Width, tile.Height), src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
							}

							using (TextureBrush brush = new TextureBrush(tile))
							{
								args.Graphics.FillRectangle(brush, dst);
							}
						}
					}
				}

				// The centre is drawn in one stretched call only when both flags are set.
				// Otherwise the tile takes the destination size along the stretched axis and the
				// source size along the other, so the brush repeats along one axis only. With
				// horizontal stretch, an 80x20 centre and a 10x10 source, the tile is 80x10 and
				// repeats twice downward.
				if ((tc > 0) && (tm > 0) && (c > 0) && (m > 0))
				{
					dst = new Rectangle(rectangle.Left + l, rectangle.Top + t, c, m);
					src = new Rectangle(tl, tt, tc, tm);

					if (verticalStretch && horizontalStretch)
					{
						args.Graphics.DrawImage(template, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
					}
					else
					{
						using (Bitmap tile = new Bitmap(horizontalStretch ? dst.Width : src.Width, verticalStretch ? dst.Height : src.Height))
						{
							using (Graphics g = Graphics.FromImage(tile))
							{
								g.DrawImage(template, new Rectangle(0, 0, tile.Width, tile.Height), src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, args.Attributes);
							}

							using (TextureBrush brush = new TextureBrush(tile))
							{
								args.Graphics.FillRectangle(brush, dst);
							}
						}
					}
				}
			}
			finally
			{
				tg.ReleaseHdc(thdc);
				tg.Dispose();
			}
		}
		
		#endregion Templates
		
		#region Resize
		
        /// <summary>
        /// Returns the original image when it already fits; only then is no new bitmap created for
        /// the caller to own. With keepAspectRatio, 200x100 into 100x100 becomes 100x50. 100x200
        /// first gives a height of 200, which is too tall, so it becomes 50x100. Without
        /// keepAspectRatio, the result is exactly maxSize. Integer division truncates the scaled
        /// side.
        /// </summary>
        public static Image ResizeImage(Image image, Size maxSize, bool keepAspectRatio)
        {
			if (image == null) throw new ArgumentNullException("image", "Null passed to ResizeImage");

			if ((image.Width > maxSize.Width) || (image.Height > maxSize.Height))
			{
				int newWidth = maxSize.Width;
				int newHeight = keepAspectRatio ? newWidth * image.Height / image.Width : maxSize.Height;
				if (newHeight > maxSize.Height)
				{
					newHeight = maxSize.Height;
					newWidth = newHeight * image.Width / image.Height;
				}
				Image thumbnail = new Bitmap(newWidth, newHeight);
				using (Graphics g = Graphics.FromImage(thumbnail))
				{
					// The new bitmap is filled with Fuchsia before drawing, so any area the source
					// leaves transparent shows that colour.
					g.Clear(Color.Fuchsia);
					g.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight),
						new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
				}

				return thumbnail;
			}

			return image;
        }
		
		#endregion Resize

        #region Text

        /// <summary>
        /// Returns the height of the text wrapped at the given width.
        /// </summary>
        public static int MeasureStringHeight(Graphics graphics, string text, Font font, int width)
        {
            // The device measured with coredll.dll's DrawText (DT_CALCRECT | DT_WORDBREAK); GDI+
            // measures the same wrap, and a held HDC would block it.
            return (int)Math.Ceiling(graphics.MeasureString(text, font, width).Height);
        }
		#endregion Text
	}
}
