/*
 * Exception type that passes its message, and optionally a causing inner exception, straight to
 * the base Exception.
 */
using System;

namespace OneApp.Core.Models.Lazy
{
    public class MalformedDataException : Exception
    {
        public MalformedDataException(string message) : base(message)
        {
        }

        public MalformedDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
