using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    /// <summary>
    /// Unknown (0) is the default of an unset field and carries no wire name.
    /// </summary>
    public enum Behaviour
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("impulsive")]
        [EnumMember(Value = "impulsive")]
        Impulsive = 1,

        [JsonPropertyName("planned")]
        [EnumMember(Value = "planned")]
        Planned = 2
    }
}
