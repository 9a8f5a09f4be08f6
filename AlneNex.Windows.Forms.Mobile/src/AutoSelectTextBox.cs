using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// A text box that selects its text when it gets focus, completes typed text from a list of
    /// suggestions and shows a watermark hint while it is empty and not focused.
    /// </summary>
    public class AutoSelectTextBox : TextBox
    {
        private AutoCompleteMode m_autoCompleteMode = AutoCompleteMode.Off;
        private IEnumerable<string> m_suggestions;
        private int m_matchCount;
        private string m_watermark = string.Empty;
        // Set by a typed character, so that only typing completes: deleting, pasting or setting
        // Text does not.
        private bool m_typed;
        private bool m_completing;
        // Set by a press that gives the box focus: the click places the caret after OnGotFocus has
        // selected the text, so the release selects it again.
        private bool m_focusingClick;

        /// <summary>
        /// Occurs when MatchCount has changed.
        /// </summary>
        public event EventHandler MatchCountChanged;

        /// <summary>
        /// Gets or sets how typed text is completed from AutoCompleteSuggestions.
        /// </summary>
        public new AutoCompleteMode AutoCompleteMode
        {
            get { return m_autoCompleteMode; }
            set { m_autoCompleteMode = value; }
        }

        /// <summary>
        /// Gets or sets the texts that typed text is completed from.
        /// </summary>
        public IEnumerable<string> AutoCompleteSuggestions
        {
            get { return m_suggestions; }
            set
            {
                m_suggestions = value;
                UpdateMatches();
            }
        }

        /// <summary>
        /// Gets how many suggestions start with the typed text, case ignored; 0 when it is empty.
        /// </summary>
        public int MatchCount
        {
            get { return m_matchCount; }
        }

        /// <summary>
        /// Gets or sets the hint shown while the text box is empty and not focused.
        /// </summary>
        public string Watermark
        {
            get { return m_watermark; }
            set
            {
                m_watermark = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SelectAll();
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_focusingClick)
            {
                m_focusingClick = false;
                SelectAll();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            m_typed = !char.IsControl(e.KeyChar);
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_completing)
            {
                string first = UpdateMatches();
                bool complete = m_typed && SelectionStart == TextLength &&
                    ((m_autoCompleteMode == AutoCompleteMode.SuggestFirstMatch && m_matchCount > 0) ||
                     (m_autoCompleteMode == AutoCompleteMode.SuggestSingleMatch && m_matchCount == 1));
                m_typed = false;
                if (complete && first.Length > TextLength)
                {
                    // The typed text stays as typed; the rest of the suggestion is appended and
                    // selected, so the next typed character replaces it.
                    int typedLength = TextLength;
                    m_completing = true;
                    try
                    {
                        Text = Text + first.Substring(typedLength);
                        Select(typedLength, TextLength - typedLength);
                    }
                    finally
                    {
                        m_completing = false;
                    }
                }
            }
            base.OnTextChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            // WM_LBUTTONDOWN
            if (m.Msg == 0x0201)
                m_focusingClick = !Focused;
            base.WndProc(ref m);
            // WM_PAINT: the hint is drawn over the empty box after the box has painted itself.
            if (m.Msg == 0x000F && TextLength == 0 && !Focused && m_watermark.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, m_watermark, Font, ClientRectangle, SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }

        /// <summary>
        /// Counts the suggestions that start with the text, raising MatchCountChanged on a change,
        /// and returns the first of them.
        /// </summary>
        private string UpdateMatches()
        {
            string first = null;
            int count = 0;
            if (TextLength > 0 && m_suggestions != null)
            {
                string text = Text;
                foreach (string suggestion in m_suggestions)
                {
                    if (suggestion.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (first == null)
                            first = suggestion;
                        count++;
                    }
                }
            }
            if (count != m_matchCount)
            {
                m_matchCount = count;
                EventHandler handler = MatchCountChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            return first;
        }
    }
}
