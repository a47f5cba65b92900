/*
 * Turns text read from a device stream into Notification objects, reading one line per
 * ReadFromStreamAsync call. The constructor picks a mode from the product's capabilities.
 * Single-line mode parses each line that starts with { on its own. Multi-line mode buffers text
 * across calls and cuts out complete JSON objects by counting braces. Each object goes through
 * ParseFromJsonReader, which reads the envelope and passes the raw notification and this parser to
 * NotificationType for construction. Reset drops any partial object kept from earlier calls, so
 * leftover text cannot prefix the next stream's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using OneApp.Dratedex.Factories;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Dratedex.Api.Notification
{
    public class NotificationParser
    {
        /// <summary>
        /// Outer JSON shape, with the payload under a top-level notification property; other
        /// top-level properties are ignored.
        /// </summary>
        public class NotificationEnvelope
        {
            [JsonPropertyName("notification")]
            public RawNotification Notification { get; set; }
        }

        private readonly ILogger _logger;
        /// <summary>
        /// Shared empty result, returned whenever a call yields nothing.
        /// </summary>
        private readonly List<Notification> _empty = [];

        /// <summary>
        /// Carries an unfinished object between calls; only the multi-line path reads or trims it.
        /// </summary>
        private readonly StringBuilder _stringBuffer = new StringBuilder();

        /// <summary>
        /// Camel-case options are used only for data payloads in ParseNotificationData; the
        /// envelope is read with default options and relies on its attribute names.
        /// </summary>
        private readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        public NotificationParser(ILogger logger, ProductInfo productInfo)
        {
            _logger = logger;
            var dratedexProductType = DratedexProductTypeFactory.GetByProductInfo(productInfo); 
            // An unrecognised product gives null here, which compares unequal to true and falls
            // back to single-line mode.
            ExpectMultiLineNotifications = dratedexProductType?.Capabilities.BnrCapabilities.BnrNotificationsOnMultipleLines == true;
        }

        internal bool ExpectMultiLineNotifications { get; set; }

        public void Reset()
        {
            _stringBuffer.Clear();
        }

        public Task<List<Notification>> ReadFromStreamAsync(StreamReader streamReader)
        {
            return ExpectMultiLineNotifications
                ? ReadFromStreamWithMultiLineNotificationsAsync(streamReader)
                : ReadFromStreamWithSingleLineNotificationsAsync(streamReader);
        }

        internal Notification ParseFromString(string dataString)
        {
            return ParseFromJsonReader(dataString);
        }

        internal Notification ParseFromJsonReader(string reader)
        {
            try
            {
                var notificationData = JsonSerializer.Deserialize<NotificationEnvelope>(reader);
                var rawNotification = notificationData?.Notification;

                if (rawNotification == null)
                {
                    return null;
                }

                // Passing this parser lets a typed notification deserialize its own data text
                // through ParseNotificationData.
                var result = NotificationType.ConstructFromRawNotification(rawNotification, this);
                // A null result means the type string was not recognised; the caller simply gets
                // null, as it does for a missing envelope or a parse exception.
                if (result == null)
                {
                    _logger.Debug(() => $"Unhandled notification type:{rawNotification.Type}");
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Caught exception while trying to parse notification.");
            }

            return null;
        }

        internal TData ParseNotificationData<TData>(string dataString) where TData : class
        {
            // A missing data property yields null without throwing; deserialization errors
            // propagate to the caller.
            return dataString == null ? null : JsonSerializer.Deserialize<TData>(dataString, _options);
        }

        private async Task<List<Notification>> ReadFromStreamWithSingleLineNotificationsAsync(StreamReader streamReader)
        {
            var notificationData = await streamReader.ReadLineAsync();

            // End of stream and a line that does not start with { both give the same empty list.
            if (notificationData == null || !notificationData.StartsWith("{"))
            {
                return _empty;
            }

            try
            {
                var parsedNotification = ParseFromString(notificationData);
                return parsedNotification == null ? _empty : [parsedNotification];
            }
            catch (Exception e)
            {
                _logger.Error(e, "Unable to parse");
            }

            return _empty;
        }

        private async Task<List<Notification>> ReadFromStreamWithMultiLineNotificationsAsync(StreamReader streamReader)
        {
            //Relatively simple algorithm. Continuously reads line by line and tries to find valid json notifications
            //it does so by locating the { character at the start and counting the { characters from the start and onwards, which
            //needs to match the total amount of } characters. The counts only match once the ending } of the
            //json notification is reached.
            var streamLine = await streamReader.ReadLineAsync();

            if (streamLine == null)
                return _empty;

            // Lines are appended without a separator, so an object split over lines is rejoined
            // into one string. The whole buffer is rescanned on every call, which rebuilds the
            // string and brace state from the start.
            _stringBuffer.Append(streamLine);
            var startIndex = -1;
            var totalOpens = 0;
            var totalCloses = 0;
            var parsedNotifications = new List<Notification>();
            var inString = false;
            var escaped = false;

            // Braces inside JSON string values of an object are skipped and not counted.
            for (int i = 0; i < _stringBuffer.Length; ++i)
            {
                var c = _stringBuffer[i];
                if (inString)
                {
                    if (escaped)
                        escaped = false;
                    else if (c == '\\')
                        escaped = true;
                    else if (c == '"')
                        inString = false;
                    continue;
                }

                switch (c)
                {
                    case '"':
                        // Quotes are tracked only inside an object; a quote before the first {
                        // does not start a string.
                        if (startIndex != -1)
                        {
                            inString = true;
                        }
                        break;
                    case '{':
                        // The first { fixes where the object begins and zeroes both counters.
                        if (startIndex == -1)
                        {
                            startIndex = i;
                            totalOpens = 0;
                            totalCloses = 0;
                        }
                        totalOpens++;
                        break;
                    case '}':
                        if (startIndex != -1)
                        {
                            totalCloses++;
                            // For example, in {"a":{"b":"}"}} the } inside the string is skipped,
                            // and the counters meet at 2 only on the final character, so the whole
                            // text is parsed.
                            if (totalOpens == totalCloses)
                            {
                                var snippet = _stringBuffer.ToString(startIndex, i + 1 - startIndex);
                                var notification = ParseFromString(snippet);
                                if (notification != null)
                                {
                                    parsedNotifications.Add(notification);
                                }
                                // Clearing the start lets the next { begin a new object; a snippet
                                // that parses to null is dropped.
                                startIndex = -1;
                            }
                        }

                        break;
                }
            }


            // An object is still open, so the buffer keeps it from its {. For example,
            // {"notification":{ leaves 2 opens and 0 closes, and the next line is appended after
            // it.
            if (startIndex != -1 && totalOpens > totalCloses)
            {
                _stringBuffer.Remove(0, startIndex);
            }
            else
            {
                // Nothing is pending, so any text outside objects is discarded.
                _stringBuffer.Clear();
            }

            return parsedNotifications;
        }
    }
}
