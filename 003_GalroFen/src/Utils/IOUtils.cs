using System;
using System.IO;

namespace GalroFen.Utils
{
    public static class IOUtils
    {
        /// <summary>
        /// Deletes the file if it is there; a failure is ignored.
        /// </summary>
        public static void DeleteFileQuietly(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception)
            {
                //noop
            }
        }
    }
}
