using System.Drawing;

namespace Desmear.Schedule.Properties
{
    /// <summary>
    /// The program's images. The art is not in the repository, so each one is a blank
    /// placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank() { return new Bitmap(32, 32); }

        internal static Bitmap logo { get { return Blank(); } }
        internal static Bitmap REPORT { get { return Blank(); } }
        internal static Bitmap Setup { get { return Blank(); } }
        internal static Bitmap chart { get { return Blank(); } }
        internal static Bitmap Exit { get { return Blank(); } }
        internal static Bitmap Terminal { get { return Blank(); } }
        internal static Bitmap QR { get { return Blank(); } }
        internal static Bitmap CarMove { get { return Blank(); } }
        internal static Bitmap CarSch { get { return Blank(); } }
        internal static Bitmap Tank { get { return Blank(); } }
        internal static Bitmap Recipe { get { return Blank(); } }
    }
}
