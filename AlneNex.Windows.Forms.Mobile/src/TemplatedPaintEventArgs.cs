using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// What a BaseTemplatedControl and its items draw with: a paint buffer the size of the control,
    /// its Graphics, the fonts, brushes and text format. The control keeps one between paints and
    /// drops it on resize, so the buffer always has the control's size.
    /// </summary>
    public class TemplatedPaintEventArgs : IDisposable
    {
        private BaseTemplatedControl m_control;
        private Graphics m_bufferGraphics;
        private Stack<Graphics> m_graphicsStack = new Stack<Graphics>();
        private Font m_normalFont;
        private Font m_smallFont;
        private Font m_boldFont;
        private ResourceCache m_resources = new ResourceCache();
        private StringFormat m_stringFormat = new StringFormat();
        private ImageAttributes m_attributes = new ImageAttributes();

        public TemplatedPaintEventArgs(BaseTemplatedControl control)
        {
            if (control == null) throw new ArgumentNullException("control");
            m_control = control;
        }

        public ImageAttributes Attributes
        {
            get { return m_attributes; }
        }

        public Font BoldFont
        {
            get { return m_boldFont; }
        }

        public Rectangle ClientRectangle { get; private set; }

        public Rectangle ClipRectangle { get; private set; }

        public Brush ForegroundBrush { get; private set; }

        /// <summary>
        /// Where drawing goes: the paint buffer, or the Graphics pushed last.
        /// </summary>
        public Graphics Graphics { get; private set; }

        /// <summary>
        /// The paint buffer that OnPaint copies to the screen.
        /// </summary>
        public Image Image { get; private set; }

        public int LineHeight { get; private set; }

        public Font NormalFont
        {
            get { return m_normalFont; }
        }

        public ResourceCache Resources
        {
            get { return m_resources; }
        }

        public Font SmallFont
        {
            get { return m_smallFont; }
        }

        public StringFormat StringFormat
        {
            get { return m_stringFormat; }
        }

        /// <summary>
        /// Prepares this paint: the buffer (made on the first paint), the areas, the fonts of the
        /// control's Font and the brush and transparency key of its colours.
        /// </summary>
        public void Initialize(PaintEventArgs e)
        {
            ClientRectangle = m_control.ClientRectangle;
            ClipRectangle = e.ClipRectangle;
            if (Image == null)
            {
                Image = new Bitmap(Math.Max(1, ClientRectangle.Width), Math.Max(1, ClientRectangle.Height));
                m_bufferGraphics = Graphics.FromImage(Image);
            }
            m_graphicsStack.Clear();
            Graphics = m_bufferGraphics;

            if (!m_control.Font.Equals(m_normalFont))
            {
                DisposeFonts();
                m_normalFont = m_control.Font;
                m_smallFont = new Font(m_normalFont.FontFamily, m_normalFont.Size * 0.8f, m_normalFont.Style);
                m_boldFont = new Font(m_normalFont, FontStyle.Bold);
                LineHeight = m_normalFont.Height;
            }

            ForegroundBrush = m_resources.GetSolidBrush(m_control.ForeColor);
            m_attributes.SetColorKey(m_control.TransparencyKey, m_control.TransparencyKey);
        }

        /// <summary>
        /// Makes <paramref name="graphics"/> the target of drawing until PopGraphics.
        /// </summary>
        public void PushGraphics(Graphics graphics)
        {
            m_graphicsStack.Push(Graphics);
            Graphics = graphics;
        }

        public void PopGraphics()
        {
            Graphics = m_graphicsStack.Pop();
        }

        public void Dispose()
        {
            DisposeFonts();
            if (m_bufferGraphics != null)
            {
                m_bufferGraphics.Dispose();
                m_bufferGraphics = null;
            }
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
            m_resources.Dispose();
            m_stringFormat.Dispose();
            m_attributes.Dispose();
        }

        // The normal font belongs to the control; only the two made from it are disposed here.
        private void DisposeFonts()
        {
            if (m_smallFont != null) m_smallFont.Dispose();
            if (m_boldFont != null) m_boldFont.Dispose();
            m_smallFont = m_boldFont = null;
        }
    }
}
