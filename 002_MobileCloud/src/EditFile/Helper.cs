/*
 * Raises the static eventSend with the given sender and message, and does nothing when no handler
 * has subscribed.
 */
using System;

namespace MobileCloud.EditFile
{
    public class Helper
    {
        public static event SendHandler eventSend;
        public static void SendMessage(Object sender, Object msg)
        {
            if (Helper.eventSend != null)
            {
                Helper.eventSend(sender, msg);
            }
        }
    }
}
