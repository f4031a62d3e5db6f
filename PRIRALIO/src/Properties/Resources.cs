using System.Drawing;

namespace PRIRALIO.Properties
{
    /// <summary>
    /// The button images of the screens. The art is missing: each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap button_cancel { get { return Blank(); } }
        internal static Bitmap Download { get { return Blank(); } }
        internal static Bitmap drop { get { return Blank(); } }
        internal static Bitmap excel { get { return Blank(); } }
        internal static Bitmap png_0034 { get { return Blank(); } }
        internal static Bitmap png_1130 { get { return Blank(); } }
        internal static Bitmap reading1 { get { return Blank(); } }
        internal static Bitmap save { get { return Blank(); } }
        internal static Bitmap stop2 { get { return Blank(); } }
    }
}
