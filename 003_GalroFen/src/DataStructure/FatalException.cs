using System;

namespace GalroFen.DataStructure
{
    /// <summary>
    /// A programming fault that the caller must not try to recover from.
    /// </summary>
    public class FatalException : Exception
    {
        public FatalException(string message) : base(message) { }
    }
}
