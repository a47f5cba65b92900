using System;

namespace OneApp.Sources.Tidal.Utilities;

/// <summary>
/// Fixed Tidal playlist ids for brand content; Guid.Parse runs once at type initialisation.
/// </summary>
public static class KnownTidalBrandPlaylistIds
{
    /// <summary>
    /// Summer Mood
    /// </summary>        
    public static Guid SummerMoodId { get; } = Guid.Parse("f6f96110-52ef-4713-9bf1-6438df5c042f");
    /// <summary>
    /// Immersive
    /// </summary>
    public static Guid ImmersiveId { get; } = Guid.Parse("edaa5707-04f4-4248-a62a-e8d328fdb87f");
    /// <summary>
    /// Hygge
    /// </summary>
    public static Guid HyggeId { get; } = Guid.Parse("a3f35843-e93d-4039-b004-11349dbb8520");
    /// <summary>
    /// Winter 
    /// </summary>
    public static Guid WinterId { get; } = Guid.Parse("87c544b0-6503-4c65-89fa-ca1312c62438");
}
