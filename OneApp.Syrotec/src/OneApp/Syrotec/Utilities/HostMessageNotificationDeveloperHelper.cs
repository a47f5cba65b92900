/*
 * Turns a received device-to-host message into text for debug logging. It reads the message's
 * public properties by reflection and logs that text only in nightly or debug builds, adding a
 * loud error log for unauthorized indications from Syrotec products.
 */
using System;
using System.Linq;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Managers;
using OneApp.Logging;

namespace OneApp.Syrotec.Utilities
{
    public static class HostMessageNotificationDeveloperHelper
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HostMessageNotificationDeveloperHelper));

        /// <summary>
        /// Returns at once in other build types or for a null message. Any exception is logged on
        /// the owner's logger and swallowed, so this never throws to the caller.
        /// </summary>
        public static void PrintIndicationForNightlyOrDebug(baldwinToHostMsg msg, ILogger ownerLogger, bool isSyrotec)
        {
            if (!StaticBuildTypeManager.IsNightlyOrDebug)
            {
                return;
            }

            if (msg == null)
            {
                return;
            }

            try
            {
                var text = GetReceivedNotificationAsText(msg);
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }

                ownerLogger.Debug(() => $"Received indication: {text}");

                // The match ignores case under the current culture; the error is logged only when
                // isSyrotec is true.
                if (text.Contains("unauthorizedIndt", StringComparison.CurrentCultureIgnoreCase) & isSyrotec)
                {
                    ownerLogger.Error($"### UNAUTHORIZED ###\n ### UNAUTHORIZED ###\n ### UNAUTHORIZED ###\n ### UNAUTHORIZED ###\n ### UNAUTHORIZED ### \n \n Received indication: {text}");
                }
            }
            catch (Exception ex)
            {
                ownerLogger.Error(ex, "Failed to print indication debug message type");
            }
        }

        /// <summary>
        /// Takes the first property value that is neither null nor a bool, in the order
        /// GetProperties returns them, and uses its ToString. Returns an empty string for a null
        /// message, when no property matches, or when reflection throws; a throw is logged on the
        /// class's own logger.
        /// </summary>
        public static string GetReceivedNotificationAsText(baldwinToHostMsg msg)
        {
            try
            {
                if (msg == null)
                {
                    return string.Empty;
                }

                return msg.GetType()
                    .GetProperties()
                    .Select(p => p.GetValue(msg))
                    .ToList()
                    .Where(x => x != null && !(x is bool))
                    .ToList()
                    .FirstOrDefault()?.ToString() ?? string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to get indication message type");
            }

            return string.Empty;
        }
    }
}
