/*
 * Loads named resources through Resources.ResourceManager on first request and keeps each in one
 * shared dictionary, so later requests return the same object. Sized icons are resized from a 20
 * or 40 pixel source and cached separately under a name@size key. The gray brush is created once,
 * when the class is initialized.
 */
using System.Collections.Generic;
using System.Drawing;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   /// <summary>
   /// The program's images and brushes, read from Resources once and shared by all screens.
   /// </summary>
   static class ImageCache
   {
      #region Properties

      public static Icon ApplicationIcon
      {
         get { return (Icon)Get("GrocerySort"); }
      }

      public static Image Bubble
      {
         get { return (Image)Get("Bubble"); }
      }

      public static Image Button
      {
         get { return (Image)Get("Button"); }
      }

      public static Image Checked
      {
         get { return (Image)Get("Checked20"); }
      }

      public static Image FocusedBubble
      {
         get { return (Image)Get("BubbleGlass"); }
      }

      public static Brush GrayBrush
      {
         get { return mg_grayBrush; }
      }

      public static Image PressedBubble
      {
         get { return (Image)Get("BubbleDark"); }
      }

      public static Image PressedButton
      {
         get { return (Image)Get("ButtonPressed"); }
      }

      public static Image ScrollPattern
      {
         get { return (Image)Get("Mosaik"); }
      }

      public static Image SelectedBubble
      {
         get { return (Image)Get("BubbleDarkGlass"); }
      }

      public static Image SelectedButton
      {
         get { return (Image)Get("ButtonFocused"); }
      }

      public static Image Unchecked
      {
         get { return (Image)Get("Unchecked20"); }
      }

      #endregion

      #region Methods

      public static Image GetAddImage(int size)
      {
         return GetIcon("Plus", size);
      }

      public static Image GetDownImage(int size)
      {
         return GetIcon("Down", size);
      }

      public static Image GetUpImage(int size)
      {
         return GetIcon("Up", size);
      }

      #endregion

      #region Implementations

      static object Get(string name)
      {
         object resource;
         // The result of GetObject is stored even when it is null, so a missing resource is looked
         // up only once.
         if (!mg_cache.TryGetValue(name, out resource))
         {
            resource = Resources.ResourceManager.GetObject(name, Resources.Culture);
            mg_cache.Add(name, resource);
         }

         return resource;
      }

      /// <summary>
      /// The 40 pixel icon from a size of 40 up, else the 20 pixel one, shrunk to fit the size.
      /// </summary>
      static Image GetIcon(string name, int size)
      {
         // For example, GetAddImage(32) caches under Plus@32, resized from Plus20, while
         // GetAddImage(48) resizes Plus40.
         string key = name + "@" + size;
         object icon;
         if (!mg_cache.TryGetValue(key, out icon))
         {
            // Each name and size pair is resized once; later calls return the cached image.
            icon = Tools.ResizeImage((Image)Get(name + (size >= 40 ? "40" : "20")), new Size(size, size), true);
            mg_cache.Add(key, icon);
         }

         return (Image)icon;
      }

      #endregion

      #region Variables

      /// <summary>
      /// Holds the raw resources under their names and the resized icons under name@size keys.
      /// </summary>
      static Dictionary<string, object> mg_cache = new Dictionary<string, object>();
      static Brush mg_grayBrush = new SolidBrush(Color.Gray);

      #endregion
   }
}
