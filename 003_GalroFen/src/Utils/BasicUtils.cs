/*
 * Static helpers for a desktop client: converting Unix-epoch times from Java to and from .NET
 * ticks and local time, reading and writing whole text files, formatting byte sizes, checking
 * administrator rights and adjusting the process-wide HTTPS certificate callback. It also runs
 * delegates on a form's UI thread. Culture, OS and epoch values are computed once in the static
 * constructor and shared by every method; the certificate helper keeps a private flag between
 * calls.
 */
using System;
using System.IO;
using System.Security.Principal;
using log4net;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Windows.Forms;
using System.Globalization;

namespace GalroFen.Utils
{
    public class BasicUtils
    {
        public static readonly bool IsChinese;
        private static bool isIgnoreCert;
        public static readonly bool IsVistaOrLater;
        public static readonly string LangCode;
        private static readonly ILog log;
        /// <summary>
        /// The Unix epoch (1970-01-01 UTC) in .NET ticks, the base for every conversion below.
        /// </summary>
        public static readonly long TicksSince1970;

        static BasicUtils()
        {
            isIgnoreCert = false;
            log = LogManager.GetLogger(typeof(BasicUtils));
            TicksSince1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
            // Major version 6 is the first Vista-era Windows release, so later releases also pass.
            IsVistaOrLater = Environment.OSVersion.Version.Major >= 6;
            LangCode = CultureInfo.CurrentUICulture.Name;
            // Matching on the two-letter code makes both zh-CN and zh-TW count as Chinese.
            IsChinese = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("zh");
        }

        /// <summary>
        /// Example: 1000 gives 1970-01-01 00:00:01 as a UTC offset from the epoch, then shifted to
        /// the machine's time zone.
        /// </summary>
        public static DateTime FromJavaUtcTimeMillisToLocalTime(long milliseconds)
        {
            DateTime utcTimeInit = new DateTime(TicksSince1970);
            utcTimeInit = utcTimeInit.AddMilliseconds(milliseconds);
            return TimeZone.CurrentTimeZone.ToLocalTime(utcTimeInit);
        }

        /// <summary>
        /// 将Java中utc时间转换为本地时间
        /// </summary>
        /// <param name="seconds">Java中time表示的时间</param>
        /// <returns>本地时间</returns>
        public static DateTime FromJavaUtcTimeToLocalTime(long seconds)
        {
            DateTime utcTimeInit = new DateTime(TicksSince1970);
            utcTimeInit = utcTimeInit.AddSeconds(seconds);
            return TimeZone.CurrentTimeZone.ToLocalTime(utcTimeInit);
        }

        public static long FromUtcTicksToSecondsSince1970(long ticks)
        {
            return (long)FromUtcTicksToTimeSpanSince1970(ticks).TotalSeconds;
        }

        /// <summary>
        /// 计算utcTicks距离1970年1月1日所经过的Ticks
        /// </summary>
        /// <param name="ticks">UTC Ticks</param>
        /// <returns>距离1970-01-01所经过的Ticks</returns>
        public static long FromUtcTicksToTicksSince1970(long ticks)
        {
            // Ticks at or before the epoch clamp to 0, so the value is never negative; epoch plus
            // 10,000,000 ticks gives 10,000,000, which is one second.
            if (ticks > TicksSince1970)
            {
                return ticks - TicksSince1970;
            }
            else
            {
                return 0;
            }
        }

        public static TimeSpan FromUtcTicksToTimeSpanSince1970(long ticks)
        {
            return TimeSpan.FromTicks(FromUtcTicksToTicksSince1970(ticks));
        }

        public static long GetNowTicks()
        {
            return DateTime.UtcNow.Ticks;
        }

        public static string GetStringFromDataFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // A missing file yields null rather than an exception, but read errors on an
                // existing file still throw.
                return null;
            }
            else
            {
                return File.ReadAllText(filePath);
            }
        }

        public static void IgnoreInvalidCert(bool enable)
        {
            // The flag keeps the handler from being attached twice or detached when absent.
            // Removal with a fresh delegate still works because delegates for the same static
            // method compare equal.
            if (enable != isIgnoreCert)
            {
                if (enable)
                {
                    ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
                }
                else
                {
                    ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(ValidateServerCertificate);
                }
                isIgnoreCert = enable;
            }
        }

        public static bool IsDesignMode()
        {
            return false;
        }

        public static bool IsRunAsAdmin()
        {
            WindowsPrincipal p = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return p.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void SetStringInDataFile(string filePath, string str)
        {
            File.WriteAllText(filePath, str);
        }

        public static string ToShortFormatSize(double size)
        {
            string[] suffixes = { "B", "KB", "MB", "GB", "TB", "PB" };
            // Each pass divides by 1024 and moves to the next unit. Example: 1536 stops after one
            // division at 1.5, giving "1.50 KB" in the current culture's number format.
            int i = 0;
            for (; i < suffixes.Length; i++)
            {
                if (size < 1024)
                {
                    break;
                }
                size = size / 1024;
            }
            return size.ToString("N2") + " " + suffixes[i];
        }

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the handshake reported no policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public static void SyncBeginInvoke(ContainerControl control, MethodInvoker del)
        {

            // A null control, or a call already on the UI thread, runs the delegate at once and
            // synchronously. Otherwise it is queued to the UI thread and this method returns
            // without waiting.
            if (control != null && control.InvokeRequired)
            {
                control.BeginInvoke(del);
            }
            else
            {
                del();
            }
        }
    }
}
