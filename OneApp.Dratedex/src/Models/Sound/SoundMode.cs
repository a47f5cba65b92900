/*
 * Sound mode built from an API mode, a mode reference or a change notification, each giving name,
 * id and an active flag. Equality and hashing use only Id and Name, so the same mode active and
 * inactive compare equal.
 */
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Core.Models.Common;
using ApiSoundMode = OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

namespace OneApp.Dratedex.Models.Sound;

public class SoundMode : Equatable<SoundMode>
{
    internal SoundMode(ApiSoundMode.SoundMode mode, bool isActive = false)
    {
        Name = mode.FriendlyName;
        Id = mode.Id;
        IsActive = isActive;
    }

    internal SoundMode(ApiSoundMode.SoundModeRef mode, bool isActive = false)
    {
        Name = mode.FriendlyName;
        Id = mode.Id;
        IsActive = isActive;
    }

    internal SoundMode(SoundModeChangedNotificationData notificationData, bool isActive = false)
    {
        Name = notificationData.FriendlyName;
        Id = notificationData.Id;
        IsActive = isActive;
    }

    public string? Name { get; }

    public int Id { get; }

    public bool IsActive { get; }

    public override string ToString()
    {
        // A null Name prints as an empty string.
        return Name ?? string.Empty;
    }

    public override bool Equals(SoundMode? other)
    {
        // A null other makes the int comparison false, so other.Name is never read.
        return Id == other?.Id && Name == other.Name;
    }

    public override int GetHashCode()
    {
        return GetHashCode(Id, Name);
    }
}
