using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace OneApp.Common
{
    public static class Logger
    {
        static string DevicePlatform;
        static string DeviceIdiom;

        /// <summary>
        /// Must run before the other methods, or App Center drops their calls.
        /// </summary>
        public static void Initialize(string platformName)
        {
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Info;
            // App Center expects the secret in the form "platform=secret".
            AppCenter.Start($"{platformName}={AppConfig.SDK_SECRETKEY}", typeof(Crashes), typeof(Analytics));
        }

        /// <summary>
        /// Sets the user id in app center
        /// </summary>
        public static void SetUserID(string userIdentifier)
        {
            AppCenter.SetUserId(userIdentifier);
        }

        /// <summary>
        /// Tracks an excpetion in Microsoft App Center.
        /// </summary>
        /// <param name="ex">The exception obj to be tracked.</param>
        public static void AddErrorLog(Exception ex)
        {
            AddErrorLog(ex, null);
        }

        /// <summary>
        /// Tracks an excpetion in Microsoft App Center.
        /// </summary>
        /// <param name="ex">The exception obj to be tracked.</param>
        /// <param name="customProperties">The excpetion custom property to be tracked.</param>
        public static void AddErrorLog(Exception ex, Dictionary<string, string> customProperties)
        {
            Crashes.TrackError(ex, customProperties);
        }

        /// <summary>
        /// Tracks an excpetion, or the message alone when there is no exception.
        /// </summary>
        public static void AddErrorLog(Exception ex, Dictionary<string, string> customProperties, string message)
        {
            AddErrorLog(ex ?? new Exception(message), customProperties);
        }

        /// <summary>
        /// Track custom events in Microsoft App Center.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="additionalProperties">Additional properties.</param>
        public static void TrackEvent(string eventName, Dictionary<string, string> additionalProperties = null)
        {
            // Device values are read once, only after App Center is configured; until then
            // Platform and Device are sent as null.
            if (DevicePlatform == null)
            {
                if (AppCenter.Configured)
                {
                    DevicePlatform = Device.RuntimePlatform;
                    DeviceIdiom = DeviceInfo.Idiom.ToString();
                }
            }

            // A dictionary passed in is changed; reusing it, or passing one that already holds
            // these keys, makes Add throw.
            if (additionalProperties == null)
            {
                additionalProperties = new Dictionary<string, string>();
            }

            additionalProperties.Add("Platform", DevicePlatform);
            additionalProperties.Add("Device", DeviceIdiom);
            additionalProperties.Add("Brand", AppConfig.BRAND_NAME);
            Analytics.TrackEvent(eventName, additionalProperties);
        }
    }
}
