using System;
using System.IO;

namespace GalroFen
{
    public static class Util
    {
        /// <summary>
        /// The default download folder, Documents\Norsarel; it is created when missing.
        /// </summary>
        public static string GetLocalDownLoadPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Norsarel");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Text that is not a whole number gives defaultValue.
        /// </summary>
        public static int StringToInt(string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static string IntToString(int value)
        {
            return value.ToString();
        }

        public static string LongToString(long value)
        {
            return value.ToString();
        }
    }
}
