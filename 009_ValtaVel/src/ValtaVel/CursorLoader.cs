using System.IO;
using System.Windows.Forms;

namespace ValtaVel
{
    public static class CursorLoader
    {
        /// <summary>
        /// Makes a cursor from the bytes of a .cur file.
        /// </summary>
        public static Cursor LoadCursor(byte[] cursorFile)
        {
            return new Cursor(new MemoryStream(cursorFile));
        }
    }
}
