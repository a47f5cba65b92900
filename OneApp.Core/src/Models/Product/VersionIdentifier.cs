/*
 * Holds a version both as a System.Version and as four bytes, and builds whichever form the
 * constructor did not receive. Bytes are stored in build, minor, major, revision order, and
 * GetVersion reads them back in that same order. Two identifiers are equal only when both the byte
 * arrays and the versions match.
 */
using System;
using System.Linq;
using OneApp.Core.Extensions;
using Version = System.Version;

namespace OneApp.Core.Models.Product;

public class VersionIdentifier : IEquatable<VersionIdentifier>
{
    public VersionIdentifier(Version version)
    {
        Version = version;
        Data = GetData(version);
    }

    /// <summary>
    /// The array must have exactly four entries, or GetVersion throws ArgumentException.
    /// </summary>
    public VersionIdentifier(byte[] data)
    {
        Data = data;
        Version = GetVersion(data);
    }

    /// <summary>
    /// For null or whitespace text, Data and Version both stay null.
    /// </summary>
    public VersionIdentifier(string version)
    {
        if (!string.IsNullOrWhiteSpace(version))
        {
            version.TryParseAsVersionWithNoRevision(out var parsed);
            Version = parsed;
            Data = GetData(Version);
        }
    }

    public byte[]? Data { get; }

    public Version? Version { get; }

    public static implicit operator Version?(VersionIdentifier identifier)
    {
        return identifier.Version;
    }

    public static implicit operator VersionIdentifier(Version version)
    {
        return new VersionIdentifier(version);
    }

    /// <summary>
    /// A null other, or one without Data, is never equal. A null Data on this side also fails,
    /// because the sequence check must be true.
    /// </summary>
    public bool Equals(VersionIdentifier other) =>
        other?.Data != null &&
        Data?.SequenceEqual(other.Data) == true &&
        Version == other.Version;

    private static Version GetVersion(byte[] data)
    {
        if (data.Length != 4)
        {
            throw new ArgumentException();
        }

        // For example, bytes {3, 2, 1, 0} give build 3, minor 2, major 1 and revision 0, which is
        // version 1.2.3.0.
        var (build, minor, major, revision) = (data[0], data[1], data[2], data[3]);

        return new Version(major, minor, build, revision);
    }

    private static byte[] GetData(Version v)
    {
        // This order is build, minor, major, revision, matching the order GetVersion reads.
        return [
            NonNegative(v.Build),
            NonNegative(v.Minor),
            NonNegative(v.Major),
            NonNegative(v.Revision)
        ];
    }

    /// <summary>
    /// System.Version reports undefined build or revision as -1, and this stores them as 0. So
    /// version 1.2 becomes bytes {0, 2, 1, 0}.
    /// </summary>
    private static byte NonNegative(int value)
    {
        return (byte)(value < 0 ? 0 : value);
    }
}
