/*
 * Describes one speaker in a group, with its distance, gain, role, type and location. It also
 * derives display text from these values; the distance and gain texts are empty for virtual
 * speakers and for the None role.
 */
using System;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Bluetooth;

namespace OneApp.Core.Models.Product.ListeningPosition;

public class SpeakerItem
{
    public string Id { get; set; }

    public int Distance { get; set; }

    public float? Gain { get; set; }

    public int? RedirectionLevel { get; set; }

    public SpeakerGroupMemberRole Role { get; set; }

    public string Type { get; set; }

    public string FriendlyName { get; set; }

    public SpeakerLocation Location { get; set; }

    public ProductInfo ProductInfo { get; set; }

    public string DistanceText => GetString(Distance);

    public string GainText => GetString(Gain);

    public string RoleText => Role.ToRoleString();

    /// <summary>
    /// Virtual means the id contains the text Virtual, case-sensitive; a null id counts as not
    /// virtual.
    /// </summary>
    public bool IsVirtual => Id?.Contains("Virtual") ?? false;

    private string GetString(int? distance)
    {
        if (!IsVirtual && Role != SpeakerGroupMemberRole.None)
        {
            // Divides by 100 and rounds to two decimals. For example, 250 gives "2.5 m" and 1234
            // gives "12.34 m"; a null value gives "0 m".
            return $"{Math.Round(((distance ?? default) / 100d), 2)} m";
        }

        return string.Empty;
    }

    private string GetString(float? gain)
    {
        if (!IsVirtual && Role != SpeakerGroupMemberRole.None)
        {
            // The format 0.# keeps at most one decimal: -3.46 gives "-3.5 dB" and 6 gives "6 dB".
            // A null gain gives only " dB".
            return $"{gain:0.#} dB";
        }

        return string.Empty;
    }
}

/// <summary>
/// Integer coordinates set only at initialisation.
/// </summary>
public class SpeakerLocation
{
    public int X { get; init; }

    public int Y { get; init; }

    public int Z { get; init; }
}
