using System;

namespace GalroFen.Utils
{
    /// <summary>
    /// Argument and state checks that throw at once when a condition does not hold.
    /// </summary>
    public static class Preconditions
    {
        public static void CheckArgument(bool expression)
        {
            CheckArgument(expression, "invalid argument", new object[0]);
        }

        public static void CheckArgument(bool expression, string message, params object[] args)
        {
            if (!expression)
            {
                throw new ArgumentException(Format(message, args));
            }
        }

        public static void CheckState(bool expression, string message, params object[] args)
        {
            if (!expression)
            {
                throw new InvalidOperationException(Format(message, args));
            }
        }

        public static T CheckNotNull<T>(T reference, string message = "value can't be null")
        {
            if (reference == null)
            {
                throw new ArgumentNullException(message);
            }
            return reference;
        }

        private static string Format(string message, object[] args)
        {
            return args.Length == 0 ? message : string.Format(message, args);
        }
    }
}
