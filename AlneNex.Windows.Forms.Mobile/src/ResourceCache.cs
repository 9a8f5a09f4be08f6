using System;
using System.Collections.Generic;
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// Brushes and pens for drawing, each made once per colour and kept until Dispose.
    /// </summary>
    public class ResourceCache : IDisposable
    {
        private Dictionary<Color, SolidBrush> m_brushes = new Dictionary<Color, SolidBrush>();
        private Dictionary<Color, Pen> m_pens = new Dictionary<Color, Pen>();

        /// <summary>
        /// The base unit of sizes on the screen, in pixels.
        /// </summary>
        public static int BaseHeight
        {
            get { return 8; }
        }

        public SolidBrush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!m_brushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                m_brushes.Add(color, brush);
            }
            return brush;
        }

        /// <summary>
        /// A pen one pixel wide.
        /// </summary>
        public Pen GetThinPen(Color color)
        {
            Pen pen;
            if (!m_pens.TryGetValue(color, out pen))
            {
                pen = new Pen(color, 1);
                m_pens.Add(color, pen);
            }
            return pen;
        }

        public void Dispose()
        {
            foreach (SolidBrush brush in m_brushes.Values) brush.Dispose();
            foreach (Pen pen in m_pens.Values) pen.Dispose();
            m_brushes.Clear();
            m_pens.Clear();
        }
    }
}
