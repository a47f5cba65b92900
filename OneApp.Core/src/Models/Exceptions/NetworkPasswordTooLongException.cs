/*
 * Exception with no message or extra data, so callers can only tell it apart by type.
 */
using System;

namespace OneApp.Core.Models.Exceptions
{
    public class NetworkPasswordTooLongException : Exception
    {
        public NetworkPasswordTooLongException() : base()
        {

        }
    }
}
