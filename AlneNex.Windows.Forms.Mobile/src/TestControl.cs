using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
    public class TestControl : Control
    {
        /// <summary>
        /// Assigned image to the control
        /// </summary>
        private Image m_image = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public TestControl()
            : base()
        {
        }

        /// <summary>
        /// Gets/sets the assigned image
        /// </summary>
        public Image Image
        {
            get
            {
                return m_image;
            }
            set
            {
                    // Assign the image
                    m_image = value;

                    // Refresh the client area
                    Refresh();
            }
        }

        /// <summary>
        /// Overriden. Gets invoked each time the control needs paint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_image != null)
            {
                // The image is wrapped in its own Graphics so its pixels can be reached through a
                // device context; disposing it at the end of the block frees that wrapper, not the
                // image.
                using (System.Drawing.Graphics g = Graphics.FromImage(m_image))
                {
                    IntPtr srchdc = g.GetHdc();
                    IntPtr dsthdc = e.Graphics.GetHdc();
                    try{
                    // The whole image is stretched onto the full client area, so a 100x50 image on
                    // a 200x200 control is scaled 2x horizontally and 4x vertically.
                    CoreDll.AlphaBlend(dsthdc, ClientRectangle, srchdc, new Rectangle(0, 0, m_image.Width, m_image.Height));
                    }
                    finally{
                        // Both device contexts are released even if blending throws, because a
                        // context still held blocks later drawing through either Graphics.
                        g.ReleaseHdc(srchdc);
                        e.Graphics.ReleaseHdc(dsthdc);
                    }
                }
            }
        }
    }
}
