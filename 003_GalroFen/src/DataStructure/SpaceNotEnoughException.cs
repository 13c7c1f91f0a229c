/*
 * An IOException for lack of available space; both constructors use the same fixed message, and
 * one also wraps an inner cause.
 */
using System;
using System.IO;

namespace GalroFen.DataStructure
{
    /// Created on 13-5-13.
    public class SpaceNotEnoughException : IOException
    {
        private const String EXCEPTION_MESSAGE = "Available space not enough.";

        public SpaceNotEnoughException() : base (EXCEPTION_MESSAGE) { }

        public SpaceNotEnoughException (Exception e) : base(EXCEPTION_MESSAGE, e) { }
    }
}
