/*
 * Defines an abstract list item that a templated parent control draws and sends input to. The item
 * keeps selected, focused and pressed state, and uses that state to choose a template image. It
 * paints a bottom layer (the template, or an outline when there is none) and a top layer (an image
 * and text). When caching is on, DrawItem renders both layers into a bitmap and reuses it.
 * Invalidate, a change of size and Dispose discard that bitmap. Mouse handlers track presses,
 * including a press whose pointer has moved outside the item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
    public abstract class ItemView : IDisposable
    {
        private bool m_selected;
        private bool m_focused;
        private bool m_isPressed;
        private bool m_isPressedButOut;
        /// <summary>
        /// While DrawItem paints into its cache bitmap, this holds the bitmap's size at origin 0,0,
        /// so ClientRectangle gives bitmap-local coordinates; outside that it stays Empty and the
        /// real rectangle is returned.
        /// </summary>
        private Rectangle m_cachedClientRect = Rectangle.Empty;
        private Rectangle m_clientRectangle = Rectangle.Empty;
        private Image m_cachedImage;
        private BaseTemplatedControl m_parent;
        private string m_text;
        private ContentAlignmentEx m_alignment;
        /// <summary>
        /// Height in lines of the parent's font used for vertical layout; 1.5 unless a constructor
        /// sets it.
        /// </summary>
        private float m_lineCount = 1.5f;
        private Image m_image;

        public ItemView()
        {
        }

        /// <summary>
        /// An item as tall as <paramref name="lineCount"/> lines of the parent's font.
        /// </summary>
        public ItemView(float lineCount)
        {
            m_lineCount = lineCount;
        }

        /// <summary>
        /// An item showing <paramref name="text"/> at <paramref name="alignment"/>.
        /// </summary>
        public ItemView(string text, ContentAlignmentEx alignment, float lineCount)
            : this(lineCount)
        {
            m_text = text;
            m_alignment = alignment;
        }

        public virtual bool CachePainting
        {
            get { return true; }
        }

        public Rectangle ClientRectangle
        {
            get { return m_cachedClientRect.IsEmpty ? m_clientRectangle : m_cachedClientRect; }
            set
            {
                if (value != m_clientRectangle)
                {
                    // Only a size change drops the cached bitmap; a move keeps it, because the
                    // bitmap is drawn at the new Left and Top.
                    if (value.Size != m_clientRectangle.Size)
                    {
                        FlushImageCache();
                    }
                    m_clientRectangle = value;
                }
            }
        }

        public bool Focused
        {
            get { return m_focused; }
            set
            {
                if (value != m_focused)
                {
                    m_focused = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// An image drawn centred over the item.
        /// </summary>
        public Image Image
        {
            get { return m_image; }
            set
            {
                if (value != m_image)
                {
                    m_image = value;
                    Invalidate();
                }
            }
        }

        public bool IsPressed
        {
            // A press shows as pressed only while the pointer is still inside the item.
            get { return m_isPressed && (!m_isPressedButOut); }
        }

        /// <summary>
        /// The height of a line of the parent's font; 0 without a parent.
        /// </summary>
        protected int LineHeight
        {
            get { return m_parent == null ? 0 : m_parent.Font.Height; }
        }

        public BaseTemplatedControl Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        public TemplatedList ParentList
        {
            get { return Parent as TemplatedList; }
        }

        public bool Selected
        {
            get { return m_selected; }
            internal set
            {
                if (value != m_selected)
                {
                    m_selected = value;
                    Invalidate();
                }
            }
        }

        public virtual bool SpanColumns
        {
            get { return false; }
        }

        protected string Text
        {
            get { return m_text; }
        }

        public void Invalidate()
        {
            if (Parent != null)
            {
                // Uses the stored rectangle rather than ClientRectangle, so it names the item's
                // place in the parent even during cached painting; without a parent neither the
                // repaint nor the cache flush happens.
                Parent.InvalidateItem(m_clientRectangle);
                FlushImageCache();
            }

        }

        protected virtual void DrawBottomLayer(TemplatedPaintEventArgs e)
        {
            Image image = this.GetTemplate();
            if (image == null)
            {
                Rectangle rect = ClientRectangle;
                // A one-pixel pen draws the rectangle's right and bottom edges at Left+Width and
                // Top+Height, so shrinking by one keeps the outline inside the item.
                rect.Width -= 1;
                rect.Height -= 1;
                e.Graphics.DrawRectangle(e.Resources.GetThinPen(this.Parent.ForeColor), rect);
                return;
            }
            Tools.DrawTemplate(e, image, Parent.TemplateMargins, Parent.StretchHorizontally, Parent.StretchVertically, ClientRectangle);
        }

        /// <summary>
        /// Draws the image centred, then the text at its alignment, half a line in from the sides.
        /// </summary>
        protected virtual void DrawTopLayer(TemplatedPaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            if (m_image != null)
            {
                // Centres the image at its own pixel size: an item 100 wide at Left 10 with a
                // 40-wide image puts it at 10 + 30 = 40.
                Rectangle imageRect = new Rectangle(rect.Left + (rect.Width - m_image.Width) / 2,
                    rect.Top + (rect.Height - m_image.Height) / 2, m_image.Width, m_image.Height);
                e.Graphics.DrawImage(m_image, imageRect, 0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, e.Attributes);
            }
            if (!string.IsNullOrEmpty(m_text))
            {
                // Shrinks each side by half a line: with LineHeight 20, 10 pixels come off the
                // left and off the right.
                rect.Inflate(-LineHeight / 2, 0);
                TextControlField.SetAlignment(e.StringFormat, m_alignment);
                e.Graphics.DrawString(m_text, e.NormalFont, e.ForegroundBrush, rect, e.StringFormat);
            }
        }

        protected internal virtual Size GetPreferredSize(TemplatedPaintEventArgs args, Rectangle workingRect, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                // With LineHeight 20 in a parent 240 wide, the size is 220 by the working height;
                // vertically it is the working width by the line count's lines, 30 for 1.5.
                return new Size(Parent.ClientSize.Width - args.LineHeight, workingRect.Height);
            }
            else
            {
                // The product is truncated, so a line height of 13 at 1.5 lines gives 19, not
                // 19.5.
                return new Size(workingRect.Width, (int)(args.LineHeight * m_lineCount));
            }
        }

        protected Image GetTemplate()
        {
            return GetTemplate(Parent.Template, Parent.DisabledTemplate, Parent.PressedTemplate,
                Parent.FocusedTemplate, Parent.SelectedTemplate, Parent.FocusedAndSelectedTemplate);
        }

        /// <summary>
        /// States are checked in priority order: disabled, pressed, focused and selected, focused,
        /// selected, then normal. A null template at any step falls through to the next, so a
        /// focused and selected item with no combined template uses the focused one.
        /// </summary>
        protected Image GetTemplate(Image normalTemplate, Image disabledTemplate, Image pressedTemplate,
            Image focusedTemplate, Image selectedTemplate, Image focusedAndSelectedTemplate)
        {
            Image template = null;

            if (!Parent.Enabled)
                template = disabledTemplate;

            if (template == null && IsPressed)
                template = pressedTemplate;

            if (template == null && Focused)
            {
                if (Selected)
                    template = focusedAndSelectedTemplate;

                if (template == null)
                    template = focusedTemplate;
            }

            if (template == null && Selected)
                template = selectedTemplate;

            if (template == null)
                template = normalTemplate;

            return template;
        }


        /// <summary>
        /// The base item returns false; subclasses can override this to return true.
        /// </summary>
        protected internal virtual bool OnClick()
        {
            return false;
        }

        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
            // A second down while already pressed changes nothing and causes no repaint.
            if (!m_isPressed)
            {
                m_isPressed = true;
                m_isPressedButOut = false;
                Invalidate();
            }
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            if (m_isPressed)
            {
                // The pointer position is tested against ClientRectangle, so both are taken to be
                // in the parent's coordinates; only a change of inside or outside repaints.
                bool isOut = !ClientRectangle.Contains(e.X, e.Y);
                if (isOut != m_isPressedButOut)
                {
                    m_isPressedButOut = isOut;
                    Invalidate();
                }
            }
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
            // The outside flag is cleared even when no press was active, so the next press starts
            // clean.
            m_isPressedButOut = false;
            if (m_isPressed)
            {
                m_isPressed = false;
                Invalidate();
            }
        }

        protected internal void FlushImageCache()
        {
            if (m_cachedImage != null)
            {
                m_cachedImage.Dispose();
                m_cachedImage = null;
            }
        }

        internal void DrawItem(TemplatedPaintEventArgs e)
        {
            if (Parent == null)
                return;

            Image image = m_cachedImage;

            if (image == null && CachePainting)
            {
                // Read before the cached rectangle is set, so this is the item's real size. A zero
                // width or height makes the Bitmap constructor throw before any cache state is
                // changed.
                Size cSize = ClientRectangle.Size;
                image = new Bitmap(cSize.Width, cSize.Height);
                m_cachedClientRect.Width = image.Width;
                m_cachedClientRect.Height = image.Height;

                try
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        // The layers draw through e, so the bitmap's Graphics is pushed onto it
                        // for the painting and popped in the finally block even if a layer throws.
                        e.PushGraphics(g);
                        try
                        {
                            // Fills the background first, because the outline and template may not
                            // cover every pixel of the new bitmap.
                            g.FillRectangle(e.Resources.GetSolidBrush(Parent.BackColor),
                                ClientRectangle);
                            DrawBottomLayer(e);
                            DrawTopLayer(e);
                        }
                        finally
                        {
                            e.PopGraphics();
                        }
                    }
                }
                finally
                {
                    // Runs even when painting fails, so the bitmap is kept as the cache and
                    // ClientRectangle goes back to the real rectangle.
                    m_cachedImage = image;
                    m_cachedClientRect = Rectangle.Empty;
                }
            }
            // The image is still null only when CachePainting is false; both layers then paint
            // straight onto the parent at the real rectangle.
            if (image == null)
            {
                DrawBottomLayer(e);
                DrawTopLayer(e);
            }
            else
            {
                e.Graphics.DrawImage(image, ClientRectangle.Left, ClientRectangle.Top);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ItemView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called from the finalizer with disposing false, this only drops the reference to the
        /// bitmap; with disposing true it also disposes it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_cachedImage != null)
            {
                m_cachedImage.Dispose();
            }
            m_cachedImage = null;
        }

        #endregion
    }
}
