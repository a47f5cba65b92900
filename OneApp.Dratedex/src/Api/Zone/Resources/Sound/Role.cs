/*
 * Names the position a speaker holds in a layout, each member tied to one wire string through
 * JsonPropertyName and EnumMember. The numbers are explicit from 0 to 24, so reordering lines
 * changes no value. Unknown (0) is the default and has no wire string, while NoRole (1) is a real
 * value sent as "noRole", so the two are not the same.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public enum Role
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        /// <summary>
        /// Speaker not yet auto measured.
        /// </summary>
        [JsonPropertyName("noRole")]
        [EnumMember(Value = "noRole")]
        NoRole = 1,

        [JsonPropertyName("centreFront")]
        [EnumMember(Value = "centreFront")]
        CentreFront = 2,

        [JsonPropertyName("leftFront")]
        [EnumMember(Value = "leftFront")]
        LeftFront = 3,
        
        [JsonPropertyName("rightFront")]
        [EnumMember(Value = "rightFront")]
        RightFront = 4,

        [JsonPropertyName("leftWide")]
        [EnumMember(Value = "leftWide")]
        LeftWide = 5,

        [JsonPropertyName("rightWide")]
        [EnumMember(Value = "rightWide")]
        RightWide = 6,

        [JsonPropertyName("leftSurround")]
        [EnumMember(Value = "leftSurround")]
        LeftSurround = 7,

        [JsonPropertyName("rightSurround")]
        [EnumMember(Value = "rightSurround")]
        RightSurround = 8,

        /// <summary>
        /// The strings leftBack and rightBack also appear in RadiationDirection, but the types are
        /// separate: Role.LeftBack is 9 while RadiationDirection.LeftBack is 4, so a value cannot
        /// be cast from one type to the other by number.
        /// </summary>
        [JsonPropertyName("leftBack")]
        [EnumMember(Value = "leftBack")]
        LeftBack = 9,

        [JsonPropertyName("rightBack")]
        [EnumMember(Value = "rightBack")]
        RightBack = 10,

        [JsonPropertyName("centreBack")]
        [EnumMember(Value = "centreBack")]
        CentreBack = 11,
        
        /// <summary>
        /// The members with Height in their names take the values 12 to 16.
        /// </summary>
        [JsonPropertyName("centreFrontHeight")]
        [EnumMember(Value = "centreFrontHeight")]
        CentreFrontHeight = 12,

        [JsonPropertyName("leftFrontHeight")]
        [EnumMember(Value = "leftFrontHeight")]
        LeftFrontHeight= 13,

        [JsonPropertyName("rightFrontHeight")]
        [EnumMember(Value = "rightFrontHeight")]
        RightFrontHeight = 14,

        [JsonPropertyName("leftSurroundHeight")]
        [EnumMember(Value = "leftSurroundHeight")]
        LeftSurroundHeight = 15,

        [JsonPropertyName("rightSurroundHeight")]
        [EnumMember(Value = "rightSurroundHeight")]
        RightSurroundHeight = 16,

        [JsonPropertyName("ceiling")]
        [EnumMember(Value = "ceiling")]
        Ceiling=17,

        /// <summary>
        /// The sub values run from 18 to 22, so a test for any sub role must check all five values,
        /// because they share no flag or range marker.
        /// </summary>
        [JsonPropertyName("sub")]
        [EnumMember(Value = "sub")]
        Sub=18,

        [JsonPropertyName("subFront")]
        [EnumMember(Value = "subFront")]
        SubFront=19,

        [JsonPropertyName("subRear")]
        [EnumMember(Value = "subRear")]
        SubRear = 20,

        [JsonPropertyName("subLeft")]
        [EnumMember(Value = "subLeft")]
        SubLeft=21,

        [JsonPropertyName("subRight")]
        [EnumMember(Value = "subRight")]
        SubRight=22,

        [JsonPropertyName("mixLeft")]
        [EnumMember(Value = "mixLeft")]
        MixLeft=23,

        [JsonPropertyName("mixRight")]
        [EnumMember(Value = "mixRight")]
        MixRight=24
    }
}
