/*
 * Exception type for input errors; Program prints only its message.
 */
namespace UT2004MapsGenerator.UTComponents
{
    using System;

    class UTException : ApplicationException
    {
        public UTException(string message) : base(message) {}
    }
}
