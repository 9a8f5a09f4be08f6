// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft input panel (SIP) of a Windows Mobile
// device. A desktop has no such panel: this plain stand-in keeps its state so that
// ApplicationForm runs; showing it only reports the desktop minus the panel's height.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
   public class InputPanel
   {
      /// <summary>The height the panel would cover at the bottom of the desktop.</summary>
      const int PanelHeight = 80;

      bool m_enabled;
      List<InputMethod> m_inputMethods = new List<InputMethod> { new InputMethod("Keyboard"), new InputMethod("Letter Recognizer") };

      public InputPanel()
      {
         CurrentInputMethod = m_inputMethods[0];
      }

      public event EventHandler EnabledChanged;

      public InputMethod CurrentInputMethod { get; set; }

      public bool Enabled
      {
         get { return m_enabled; }
         set
         {
            if (value != m_enabled)
            {
               m_enabled = value;
               if (EnabledChanged != null)
                  EnabledChanged(this, EventArgs.Empty);
            }
         }
      }

      public IList<InputMethod> InputMethods
      {
         get { return m_inputMethods; }
      }

      public Rectangle VisibleDesktop
      {
         get
         {
            Rectangle desktop = Screen.PrimaryScreen.WorkingArea;
            if (m_enabled)
               desktop.Height -= PanelHeight;
            return desktop;
         }
      }
   }

   /// <summary>Stand-in for an input method of the device's input panel.</summary>
   public class InputMethod
   {
      public InputMethod(string name)
      {
         Name = name;
      }

      public string Name { get; private set; }
   }
}
