/*
 * Maps each auto on/off timer option to a localized label and to its length in seconds, so one
 * enum value drives both the text shown to the user and the numeric timeout.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Power;
using OneApp.Strings;

namespace OneApp.SharedPortableAudio.Extensions
{
    public static class AutoOnOffTimerValuesExtensions
    {
        /// <summary>
        /// Options in seconds, and minute options above one, fill a placeholder resource with their
        /// count. One minute uses the fixed GeneralMinute text with no number. Any value not listed
        /// yields an empty string, which shows as a blank label.
        /// </summary>
        public static string ConvertToText(this AutoOnOffTimerValues value)
        {
            switch (value)
            {
                case AutoOnOffTimerValues.Timeout5sec:
                    return FeatureResources.GeneralSecondPlaceholder.SafeFormat(5);
                case AutoOnOffTimerValues.Timeout10sec:
                    return FeatureResources.GeneralSecondPlaceholder.SafeFormat(10);
                case AutoOnOffTimerValues.Timeout15sec:
                    return FeatureResources.GeneralSecondPlaceholder.SafeFormat(15);
                case AutoOnOffTimerValues.Timeout30sec:
                    return FeatureResources.GeneralSecondPlaceholder.SafeFormat(30);
                case AutoOnOffTimerValues.Timeout1min:
                    return FeatureResources.GeneralMinute;
                case AutoOnOffTimerValues.Timeout2min:
                    return FeatureResources.GeneralMinutePlaceholder.SafeFormat(2);
                case AutoOnOffTimerValues.Timeout5min:
                    return FeatureResources.GeneralMinutePlaceholder.SafeFormat(5);
                case AutoOnOffTimerValues.Timeout10min:
                    return FeatureResources.GeneralMinutePlaceholder.SafeFormat(10);
                default:
                    return string.Empty;
            }
        }

        public static int ToSeconds(this AutoOnOffTimerValues value)
        {
            switch (value)
            {
                case AutoOnOffTimerValues.Timeout5sec:
                    return 5;
                case AutoOnOffTimerValues.Timeout10sec:
                    return 10;
                case AutoOnOffTimerValues.Timeout15sec:
                    return 15;
                case AutoOnOffTimerValues.Timeout30sec:
                    return 30;
                // Minute options are converted to seconds here, e.g. Timeout2min gives 2 × 60 =
                // 120.
                case AutoOnOffTimerValues.Timeout1min:
                    return 60;
                case AutoOnOffTimerValues.Timeout2min:
                    return 120;
                case AutoOnOffTimerValues.Timeout5min:
                    return 300;
                case AutoOnOffTimerValues.Timeout10min:
                    return 600;
                // Unlisted values fall back to 5 seconds, the shortest option, instead of failing.
                // ToSeconds therefore never returns zero, even where ConvertToText returns an
                // empty string for the same value.
                default:
                    return 5;
            }
        }
    }
}
