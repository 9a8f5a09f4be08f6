// Stand-in for Microsoft.WindowsMobile.Status.SystemState, the device's state store. A desktop
// screen is not rotated, so DisplayRotation is always 0 degrees.
namespace Microsoft.WindowsMobile.Status
{
   public static class SystemState
   {
      public static int DisplayRotation
      {
         get { return 0; }
      }
   }
}
