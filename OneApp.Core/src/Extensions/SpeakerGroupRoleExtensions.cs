using OneApp.Core.Models.Product.ListeningPosition;
using System.Collections.Generic;

namespace OneApp.Core.Extensions
{
    public static class SpeakerGroupRoleExtensions
    {
        /// <summary>
        /// Converts a nullable speaker group member role to a string representation adhering to legacy formatting.
        /// If the input speaker role is null, "None" is returned.
        /// </summary>
        /// <param name="role">The speaker group role to convert. Can be null.</param>
        /// <returns>The string representation of the speaker group role.</returns>
        public static string ToRoleString(this SpeakerGroupMemberRole? role) => role.GetValueOrDefault().ToRoleString();

        /// <summary>
        /// Converts the speaker group member role to a human-readable string adhering to legacy role formatting.
        /// </summary>
        /// <param name="role">The speaker group role to convert.</param>
        /// <param name="noneNotAsText">When true, <see cref="SpeakerGroupMemberRole.None"/> is returned as "-".</param>
        /// <returns>The string representation of the speaker group role.</returns>
        public static string ToRoleString(this SpeakerGroupMemberRole role, bool noneNotAsText = false) => role switch
        {
            SpeakerGroupMemberRole.None => noneNotAsText ? "-" : "None",
            SpeakerGroupMemberRole.Ceiling => "Ceiling",
            SpeakerGroupMemberRole.FrontLeft => "L Front ",
            SpeakerGroupMemberRole.FrontRight => "R Front",
            SpeakerGroupMemberRole.FrontCenter => "Centre",
            SpeakerGroupMemberRole.SurroundLeft => "L Surround",
            SpeakerGroupMemberRole.SurroundRight => "R Surround",
            SpeakerGroupMemberRole.BackLeft => "L Rear",
            SpeakerGroupMemberRole.BackRight => "R Rear",
            SpeakerGroupMemberRole.FrontLeftHeight => "L Front Height",
            SpeakerGroupMemberRole.FrontRightHeight => "R Front Height",
            SpeakerGroupMemberRole.SurroundLeftHeight => "L Surround Height",
            SpeakerGroupMemberRole.SurroundRightHeight => "R Surround Height",
            SpeakerGroupMemberRole.SubLeft => "L Subwoofer",
            SpeakerGroupMemberRole.SubRight => "R Subwoofer",
            SpeakerGroupMemberRole.SubCenter => "Subwoofer Centre",
            SpeakerGroupMemberRole.Unassigned => "Unassigned",
            SpeakerGroupMemberRole.LeftSideFiring => "L Side Firing",
            SpeakerGroupMemberRole.RightSideFiring => "R Side Firing",
            SpeakerGroupMemberRole.LeftUpFiring => "L Up Firing",
            SpeakerGroupMemberRole.RightUpFiring => "R Up Firing",
            SpeakerGroupMemberRole.LeftDownmix => "L Downmix",
            SpeakerGroupMemberRole.RightDownmix => "R Downmix",
            SpeakerGroupMemberRole.LeftDownmixLineLevel => "L Downmix Line Level",
            SpeakerGroupMemberRole.RightDownmixLineLevel => "R Downmix Line Level",
            _ => "Unknown"
        };

        /// <summary>
        /// Converts a string adhering to internal role formatting to the speaker group member role.
        /// </summary>
        /// <param name="roleAsString">The internal speaker group role as a string.</param>
        /// <returns>Enum value of the speaker group role.</returns>
        public static SpeakerGroupMemberRole Convert(this string roleAsString) => roleAsString switch
        {
            "None" => SpeakerGroupMemberRole.None,
            "LeftFront" => SpeakerGroupMemberRole.FrontLeft,
            "RightFront" => SpeakerGroupMemberRole.FrontRight,
            "CentreFront" => SpeakerGroupMemberRole.FrontCenter,
            "LeftSideFiring" => SpeakerGroupMemberRole.LeftSideFiring,
            "RightSideFiring" => SpeakerGroupMemberRole.RightSideFiring,
            "LeftUpFiring" => SpeakerGroupMemberRole.LeftUpFiring,
            "RightUpFiring" => SpeakerGroupMemberRole.RightUpFiring,
            "FrontLeftWide" => SpeakerGroupMemberRole.FrontLeftWide,
            "FrontRightWide" => SpeakerGroupMemberRole.FrontRightWide,
            "LeftSurround" => SpeakerGroupMemberRole.SurroundLeft,
            "RightSurround" => SpeakerGroupMemberRole.SurroundRight,
            "LeftBack" => SpeakerGroupMemberRole.BackLeft,
            "RightBack" => SpeakerGroupMemberRole.BackRight,
            "Ceiling" => SpeakerGroupMemberRole.Ceiling,
            "LeftFrontHeight" => SpeakerGroupMemberRole.FrontLeftHeight,
            "RightFrontHeight" => SpeakerGroupMemberRole.FrontRightHeight,
            "LeftSurroundHeight" => SpeakerGroupMemberRole.SurroundLeftHeight,
            "RightSurroundHeight" => SpeakerGroupMemberRole.SurroundRightHeight,
            "LeftSubwoofer" => SpeakerGroupMemberRole.SubLeft,
            "SubwooferLeft" => SpeakerGroupMemberRole.SubLeft,
            "RightSubwoofer" => SpeakerGroupMemberRole.SubRight,
            "SubwooferRight" => SpeakerGroupMemberRole.SubRight,
            "CentreSubwoofer" => SpeakerGroupMemberRole.SubCenter,
            "SubwooferCentre" => SpeakerGroupMemberRole.SubCenter,
            "LeftDownmix" => SpeakerGroupMemberRole.LeftDownmix,
            "RightDownmix" => SpeakerGroupMemberRole.RightDownmix,
            "LeftDownmixLineLevel" => SpeakerGroupMemberRole.LeftDownmixLineLevel,
            "RightDownmixLineLevel" => SpeakerGroupMemberRole.RightDownmixLineLevel,
            _ => SpeakerGroupMemberRole.None
        };

        /// <summary>
        /// Converts the speaker group member role to a human-readable string adhering to internal role formatting.
        /// </summary>
        /// <param name="role">The internal speaker group role as an enum.</param>
        /// <returns>String representation of the speaker group role.</returns>
        public static string Convert(SpeakerGroupMemberRole role) => role switch
        {
            SpeakerGroupMemberRole.None => "None",
            SpeakerGroupMemberRole.FrontLeft => "LeftFront",
            SpeakerGroupMemberRole.FrontRight => "RightFront",
            SpeakerGroupMemberRole.FrontCenter => "CentreFront",
            SpeakerGroupMemberRole.SurroundLeft => "LeftSurround",
            SpeakerGroupMemberRole.SurroundRight => "RightSurround",
            SpeakerGroupMemberRole.BackLeft => "LeftBack",
            SpeakerGroupMemberRole.BackRight => "RightBack",
            SpeakerGroupMemberRole.Ceiling => "Ceiling",
            SpeakerGroupMemberRole.FrontLeftHeight => "LeftFrontHeight",
            SpeakerGroupMemberRole.FrontRightHeight => "RightFrontHeight",
            SpeakerGroupMemberRole.SurroundLeftHeight => "LeftSurroundHeight",
            SpeakerGroupMemberRole.SurroundRightHeight => "RightSurroundHeight",
            SpeakerGroupMemberRole.SubLeft => "LeftSubwoofer",
            SpeakerGroupMemberRole.SubRight => "RightSubwoofer",
            SpeakerGroupMemberRole.SubCenter => "CentreSubwoofer",
            SpeakerGroupMemberRole.LeftSideFiring => "LeftSideFiring",
            SpeakerGroupMemberRole.RightSideFiring => "RightSideFiring",
            SpeakerGroupMemberRole.LeftUpFiring => "LeftUpFiring",
            SpeakerGroupMemberRole.RightUpFiring => "RightUpFiring",
            SpeakerGroupMemberRole.LeftDownmix => "LeftDownmix",
            SpeakerGroupMemberRole.RightDownmix => "RightDownmix",
            SpeakerGroupMemberRole.LeftDownmixLineLevel => "LeftDownmixLineLevel",
            SpeakerGroupMemberRole.RightDownmixLineLevel => "RightDownmixLineLevel",
            SpeakerGroupMemberRole.Unassigned => "None",
            _ => "None"
        };

        /// <summary>
        /// Returns the speaker group roles that are supported internally in the app.
        /// </summary>
        public static List<SpeakerGroupMemberRole> GetInternalRoles() => new List<SpeakerGroupMemberRole>()
        {
            SpeakerGroupMemberRole.FrontLeft,
            SpeakerGroupMemberRole.FrontRight,
            SpeakerGroupMemberRole.FrontCenter,
            SpeakerGroupMemberRole.LeftSideFiring,
            SpeakerGroupMemberRole.RightSideFiring,
            SpeakerGroupMemberRole.LeftUpFiring,
            SpeakerGroupMemberRole.RightUpFiring
        };
    }
}
