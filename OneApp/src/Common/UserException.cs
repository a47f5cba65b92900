using System;

namespace OneApp.Common
{
    /// <summary>
    /// An error whose message is already fit to show to the user as it is.
    /// </summary>
    public class UserException : Exception
    {
        public UserException(string message) : base(message)
        {
        }
    }
}
