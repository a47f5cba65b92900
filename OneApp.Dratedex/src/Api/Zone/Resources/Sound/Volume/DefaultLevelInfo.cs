/*
 * Wraps a nullable default volume level. The parameterless constructor leaves it null for
 * deserialization, the other sets it, and JsonInclude lets JSON fill the private setter.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume
{
    public class DefaultLevelInfo : BnrLinklessObject
    {
        [JsonInclude]
        public int? DefaultLevel { get; private set; }

        public DefaultLevelInfo()
        {
            DefaultLevel = null;
        }

        public DefaultLevelInfo(int defaultLevel)
        {
            DefaultLevel = defaultLevel;
        }
    }
}
