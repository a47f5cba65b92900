/*
 * Declares the A/B toggle set as read-only members: a fixed group of named ABToggle properties, a
 * GetToggles list of toggles, and a nested IFeatureFlagABToggles group that exposes one plain
 * boolean.
 */
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Managers.ABToggles
{
    public interface IABToggleManager
    {
        ABToggle ShowToneTouchNames { get; }
        ABToggle ShowIxsavexCoordinates { get; }
        ABToggle SimulateIsInChina { get; }
        ABToggle MozartMultiSong { get; }
        ABToggle FailGetWifiListInMozart { get; }
        ABToggle FailSetWifiInMozart { get; }
        ABToggle AlwaysUpdateAllBaldwinPartitions { get; }
        ABToggle SkipProductNotReleased { get; }
        ABToggle UseBaldwinAnalytics { get; }
        ABToggle ResetAtmos { get; }
        ABToggle ForceColorPicker { get; }
        ABToggle IntegrationUpdateRepositoryCalranex950 { get; }
        ABToggle SkipZeroDayUpdateCheck { get; }
        ABToggle H100IphoneIssue { get; }
        /// <summary>
        /// Kept apart from the ABToggle properties because its member is a bool, not an ABToggle.
        /// </summary>
        IFeatureFlagABToggles FeatureFlagABToggles { get; }

        /// <summary>
        /// Returns a List, so callers can walk the toggles as one collection.
        /// </summary>
        List<ABToggle> GetToggles();
    }

    public interface IFeatureFlagABToggles
    {
        bool UseReleaseEndpointValue { get; }
    }
}
