// Stand-in for the device's coredll.dll (Windows CE's GDI) as the control library calls it. Only
// the alpha blend description that Tools.DrawTemplate builds is here; a desktop blends through
// GDI+ instead.
namespace AlneNex.Windows.Forms.Mobile
{
   public static class CoreDll
   {
      public enum SourceConstantAlpha : byte
      {
         Transparent = 0x00,
         Opaque = 0xFF
      }

      public struct BlendFunction
      {
         public byte SourceConstantAlpha;

         public BlendFunction(SourceConstantAlpha alpha)
         {
            SourceConstantAlpha = (byte)alpha;
         }
      }
   }
}
