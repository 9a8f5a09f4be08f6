/*
 * Starts the app: it loads the database and settings, creates the ApplicationForm, shows the
 * groceries screen and runs the message loop. Screen change handlers close the form once the last
 * screen is hidden and allow minimizing only when one screen remains. They also restyle each newly
 * shown screen's buttons and lists with cached template images.
 */
using System;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   static class Program
   {
      #region Methods

      [MTAThread]
      static void Main()
      {
         Database.ActiveDatabase = new Database();

         try
         {
            // Any load failure is swallowed, so a missing or unreadable file leaves the freshly
            // created database in place.
            Database.ActiveDatabase.Load(Database.DefaultFileName);
         }
         catch (Exception)
         {
         }

         // Loaded before the first screen is created, so screens and option views built afterwards
         // read stored values.
         mg_settings.Load(Settings.DefaultFileName);

         mg_appForm = new ApplicationForm();
         mg_appForm.Icon = ImageCache.ApplicationIcon;
         mg_appForm.HidingScreen += new ScreenChangeEventHandler(ApplicationForm_HidingScreen);
         mg_appForm.ShowingScreen += new ScreenChangeEventHandler(ApplicationForm_ShowingScreen);

         mg_appForm.ShowScreen(new GroceriesScreen());

         System.Windows.Forms.Application.Run(mg_appForm);
      }

      #endregion

      #region Properties

      internal static Settings Settings
      {
         get { return mg_settings; }
      }

      #endregion

      #region Implementations

      static void ApplicationForm_HidingScreen(object sender, ScreenChangeEventArgs args)
      {
         // Zero remaining screens means the root screen was hidden, so the whole application
         // closes.
         if (args.ScreenCount == 0)
         {
            mg_appForm.Close();
            return;
         }

         mg_appForm.MinimizeBox = (args.ScreenCount == 1);
      }

      static void ApplicationForm_ShowingScreen(object sender, ScreenChangeEventArgs args)
      {
         UpdateTemplates(args.Screen.Control.Controls);
         mg_appForm.MinimizeBox = (args.ScreenCount == 1);
      }

      /// <summary>
      /// Styles only the direct children of the given collection; controls nested inside containers
      /// are not visited. Buttons get template margins of 6 and lists 3, and both treat fuchsia as
      /// transparent.
      /// </summary>
      internal static void UpdateTemplates(System.Windows.Forms.Control.ControlCollection controls)
      {
         foreach (System.Windows.Forms.Control control in controls)
         {
            TemplatedButton button = control as TemplatedButton;
            if (button != null)
            {
               button.TemplateBottomMargin = button.TemplateLeftMargin = button.TemplateRightMargin = button.TemplateTopMargin = 6;
               button.TransparencyKey = System.Drawing.Color.Fuchsia;
               button.Template = ImageCache.Button;
               button.PressedTemplate = ImageCache.PressedButton;
               button.SelectedTemplate = ImageCache.SelectedButton;
            }
            else
            {
               TemplatedList list = control as TemplatedList;
               if (list != null)
               {
                  list.TemplateBottomMargin = list.TemplateLeftMargin = list.TemplateRightMargin = list.TemplateTopMargin = 3;
                  list.TransparencyKey = System.Drawing.Color.Fuchsia;
                  list.Template = ImageCache.Bubble;
                  list.FocusedTemplate = ImageCache.FocusedBubble;
                  list.PressedTemplate = ImageCache.PressedBubble;
                  list.SelectedTemplate = ImageCache.SelectedBubble;

                  list.ScrollThumbPattern = ImageCache.ScrollPattern;
                  list.ScrollBarColor = System.Drawing.Color.FromArgb(0x4466);
               }
            }
         }
      }

      #endregion

      #region Variables

      static ApplicationForm mg_appForm;
      static Settings mg_settings = new Settings();

      #endregion
   }
}
