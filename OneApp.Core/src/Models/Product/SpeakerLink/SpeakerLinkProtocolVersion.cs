/*
 * Immutable pair of protocol version and minimum supported version. It has value equality on both
 * numbers, a compatibility check, and an Error instance of (-1, -1).
 */
using System.Text.Json.Serialization;
using OneApp.Core.Models.Common;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkProtocolVersion(int protocolVersion, int minimumProtocolVersion)
        : Equatable<SpeakerLinkProtocolVersion>
    {

        public int ProtocolVersion { get; } = protocolVersion;

        public int MinimumProtocolVersion { get; } = minimumProtocolVersion;

        /// <summary>
        /// Compatible when each side's version is at least the other side's minimum, which makes
        /// the check symmetric. For example, (5, 3) against (4, 2) gives 4 &gt;= 3 and 2 &lt;= 5,
        /// so the result is true.
        /// </summary>
        public bool IsCompatible(SpeakerLinkProtocolVersion other)
        {
            return other.ProtocolVersion >= MinimumProtocolVersion && other.MinimumProtocolVersion <= ProtocolVersion;
        }

        public override bool Equals(SpeakerLinkProtocolVersion other)
        {
            return Equals(
                other,
                t => t.ProtocolVersion == ProtocolVersion && t.MinimumProtocolVersion == MinimumProtocolVersion
                );
        }

        /// <summary>
        /// Hashes the same two numbers that Equals compares.
        /// </summary>
        public override int GetHashCode() => GetHashCode(ProtocolVersion, MinimumProtocolVersion);

        public static SpeakerLinkProtocolVersion Error { get; } = new(-1, -1);
    }
}
