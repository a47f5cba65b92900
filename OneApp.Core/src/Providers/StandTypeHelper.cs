/*
 * Maps proxy link strings to StandType values and back, and maps a StandType to an asset name.
 */
using OneApp.Core.Models.Product.TVStand;

namespace OneApp.Core.Providers
{
    public static class StandTypeHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Any other string, including null, gives
        /// StandType.None.
        /// </summary>
        public static StandType GetStandType(string proxyLink)
        {
            return proxyLink switch
            {
                "CA44LeftMount" => StandType.WallBracketLeft,
                "CA44RightMount" => StandType.WallBracketRight,
                "CA44FloorStand" => StandType.FloorStand,
                _ => StandType.None
            };
        }

        /// <summary>
        /// Reverses GetStandType for the three mapped stands. None and unknown values give an empty
        /// string, which GetStandType maps back to None.
        /// </summary>
        public static string GetStandTypeProxyLinkString(StandType type)
        {
            return type switch
            {
                StandType.None => string.Empty,
                StandType.FloorStand => "CA44FloorStand",
                StandType.WallBracketLeft => "CA44LeftMount",
                StandType.WallBracketRight => "CA44RightMount",
                _ => string.Empty
            };
        }

        public static bool IsLeftMount(string proxyLink)
        {
            return proxyLink == "CA44LeftMount";
        }

        public static bool IsFloorStand(string proxyLink)
        {
            return proxyLink == "CA44FloorStand";
        }

        /// <summary>
        /// Returns true for either the left or the right mount link. The floor stand link gives
        /// false.
        /// </summary>
        public static bool IsWallMount(string proxyLink)
        {
            return proxyLink == "CA44LeftMount" ||
                   proxyLink == "CA44RightMount";
        }

        /// <summary>
        /// Both wall brackets share the asset name "wall", so this result can't tell left from
        /// right.
        /// </summary>
        public static string GetStandTypeAssetString(this StandType standType)
        {
            return standType switch
            {
                StandType.None => "none",
                StandType.WallBracketLeft => "wall",
                StandType.WallBracketRight => "wall",
                StandType.FloorStand => "floor",
                _ => "none"
            };
        }
    }
}
