/*
 * Holds fixed GUIDs and a 16-byte array in static readonly fields, parsed once when the class is
 * first used and reachable only within this assembly.
 */
using System;

namespace OneApp.Syrotec.Ble;

internal static class BaldwinConstants
{
    /// <summary>
    /// Guid.Parse accepts these 32 hex digits without hyphens, as well as the hyphenated form used
    /// below.
    /// </summary>
    public static readonly Guid BaldwinServiceGuid = Guid.Parse("52F2589A3D8449D8A8BF8923CAF382C6");
    public static readonly Guid ControlEndpointCharacteristic = Guid.Parse("BF9A77DDB3B240C3B726B2B1D87BAF37");
    public static readonly Guid DataEndpointCharacteristics = Guid.Parse("B2661D0C5C5E41318ECB075FDB21F66A");
    public static readonly Guid DummyEncryptedCharacteristic = Guid.Parse("020012AC-4202-56BE-EE11-F23CFA5A1823");

    public static readonly byte[] BaldwinGuid = { 0x1D, 0xC3, 0xB8, 0x19, 0xFC, 0x84, 0x4D, 0x57, 0xBF, 0xC7, 0x9A, 0xDA, 0x61, 0x77, 0x68, 0x3C };
}
