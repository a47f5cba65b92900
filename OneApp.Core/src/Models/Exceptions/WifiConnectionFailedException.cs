/*
 * Setup-task exception for a failed Wi-Fi connection; each constructor stores an ErrorMessageBlock
 * next to the usual message and optional inner exception.
 */
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
using System;

namespace OneApp.Core.Models.Exceptions
{
    public class WifiConnectionFailedException : SetupTaskException
    {
        /// <summary>
        /// Uses the block's Title as the message, so a null errorMessage throws
        /// NullReferenceException before any state is stored.
        /// </summary>
        public WifiConnectionFailedException(ErrorMessageBlock errorMessage) : base(errorMessage.Title)
        {
            ErrorMessage = errorMessage;
        }

        public WifiConnectionFailedException(string message, ErrorMessageBlock errorMessage) : base(message)
        {
            ErrorMessage = errorMessage;
        }

        public WifiConnectionFailedException(string message, Exception innerException, ErrorMessageBlock errorMessage) : base(message, innerException)
        {
            ErrorMessage = errorMessage;
        }
    }
}
