/*
 * Maps three string values from JSON keys for alarms, repeating alarms and tone touch.
 */
using System;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Configurations
{
    public class FeaturesActiveFrom
    {
        [JsonPropertyName("alarm")]
        public string Alarm { get; set; }

        [JsonPropertyName("repeating_alarms")]
        public string RepeatingAlarms { get; set; }

        [JsonPropertyName("tonetouch")]
        public string ToneTouch { get; set; }

        /// <summary>
        /// Adds a line such as "Alarm: value" for each non-null value, in a fixed order. An empty
        /// string still adds a line, while all-null input returns an empty string.
        /// </summary>
        public override string ToString()
        {
            var stringBulder = string.Empty;
            if (Alarm != null)
                stringBulder += $"{nameof(Alarm)}: {Alarm}" + Environment.NewLine;
            if (RepeatingAlarms != null)
                stringBulder += $"{nameof(RepeatingAlarms)}: {RepeatingAlarms}" + Environment.NewLine;
            if (ToneTouch != null)
                stringBulder += $"{nameof(ToneTouch)}: {ToneTouch}" + Environment.NewLine;

            return stringBulder;
        }
    }

}
