using System;
using System.Text;

namespace GalroFen.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// UTF-8 text to Base64 with '-' and '_' in place of '+' and '/', so that the result can
        /// name a folder.
        /// </summary>
        public static string EncodeToBase64String(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str)).Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// The reverse of EncodeToBase64String; text that is not such Base64 throws ArgumentException.
        /// </summary>
        public static string DecodeBase64ToString(string str)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(str.Replace('-', '+').Replace('_', '/')));
            }
            catch (FormatException e)
            {
                throw new ArgumentException("not a base64 string: " + str, e);
            }
        }
    }
}
