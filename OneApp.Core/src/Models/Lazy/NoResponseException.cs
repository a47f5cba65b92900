/*
 * Exception that always needs both a message and an inner causing exception.
 */
using System;

namespace OneApp.Core.Models.Lazy
{
    public class NoResponseException : Exception
    {
        public NoResponseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
