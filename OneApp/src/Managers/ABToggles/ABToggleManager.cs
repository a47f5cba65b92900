/*
 * Creates a fixed set of named on/off toggles through a storage-backed factory and exposes each
 * one as a read-only property. Every toggle made through CreateAndAddABToggle is also recorded in
 * _defaultABToggles, in construction order. GetToggles returns a new list with those toggles
 * first, followed by whatever toggles the feature-flag holder offers at the time of the call, so
 * the feature-flag part can differ between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Managers.ABToggles;

public class ABToggleManager : IABToggleManager
{
    /// <summary>
    /// Each key string is the name passed to the factory together with the default value; the
    /// properties below hold the toggles created from these names.
    /// </summary>
    private const string ShowIxsavexWithNamesKey = "Show Ixsavex with names";
    private const string ShowIxsavexCoordinatesKey = "Show Ixsavex coordinates";
    private const string SimulateChinaLocationKey = "Simulate China location";
    private const string UseMultipleSongsInMozartSetupKey = "Use multiple songs in Mozart setup";
    private const string FailGetWifiListInMozartKey = "Fail get wifi list in Mozart BLE setup";
    private const string FailSetWifiInMozartKey = "Fail set wifi in Mozart BLE setup";
    private const string AlwaysUpdateAllBaldwinPartitionsKey = "Always update all Baldwin partitions";
    private const string SkipProductNotReleasedScreenInSetupKey = "Skip ProductNotReleased screen in Setup";
    private const string UseAnalyticsOnBaldwinProductsKey = "Use analytics on Baldwin products";
    private const string ResetAtmosCardKey = "Reset Atmos card";
    private const string ForceColorPickerKey = "Force color picker";
    private const string IntegrationUpdateRepositoryCalranex950Key = "Integration update repository Calranex950";
    private const string SkipZeroDayUpdateCheckKey = "Skip Zero Day Update Check";
    private const string SimulateH100Iphone17Issue = "Simulate H100 iPhone 17 issue";

    /// <summary>
    /// Built with the injected storage service; the factory makes each toggle from a name, a
    /// default value and an optional action.
    /// </summary>
    private readonly ABToggleFactory _abToggleFactory;
    private readonly FeatureFlagABToggles _featureFlagToggles;
    /// <summary>
    /// Filled by CreateAndAddABToggle during construction and copied by GetToggles.
    /// </summary>
    private readonly List<ABToggle> _defaultABToggles = [];
    
    public ABToggleManager(
        IStorageService storageService,
        INavigationService navigationService,
        ITinyMessengerHub tinyMessenderHub,
        IFeatureFlagManager featureFlagManager)
    {
        _abToggleFactory = new ABToggleFactory(storageService);
        _featureFlagToggles = new FeatureFlagABToggles(navigationService, storageService, tinyMessenderHub, featureFlagManager);

        // Two toggles start from a default of true, the one for ShowIxsavexWithNamesKey and the
        // one for UseAnalyticsOnBaldwinProductsKey; all the others default to false. None of these
        // calls passes an action.
        ShowToneTouchNames = CreateAndAddABToggle(ShowIxsavexWithNamesKey, defaultValue: true);
        ShowIxsavexCoordinates = CreateAndAddABToggle(ShowIxsavexCoordinatesKey);
        SimulateIsInChina = CreateAndAddABToggle(SimulateChinaLocationKey);
        MozartMultiSong = CreateAndAddABToggle(UseMultipleSongsInMozartSetupKey);
        FailGetWifiListInMozart = CreateAndAddABToggle(FailGetWifiListInMozartKey);
        FailSetWifiInMozart = CreateAndAddABToggle(FailSetWifiInMozartKey);
        AlwaysUpdateAllBaldwinPartitions = CreateAndAddABToggle(AlwaysUpdateAllBaldwinPartitionsKey);
        SkipProductNotReleased = CreateAndAddABToggle(SkipProductNotReleasedScreenInSetupKey);
        UseBaldwinAnalytics = CreateAndAddABToggle(UseAnalyticsOnBaldwinProductsKey, defaultValue: true);
        ResetAtmos = CreateAndAddABToggle(ResetAtmosCardKey);
        ForceColorPicker = CreateAndAddABToggle(ForceColorPickerKey);
        IntegrationUpdateRepositoryCalranex950 = CreateAndAddABToggle(IntegrationUpdateRepositoryCalranex950Key);
        SkipZeroDayUpdateCheck = CreateAndAddABToggle(SkipZeroDayUpdateCheckKey);
        H100IphoneIssue = CreateAndAddABToggle(SimulateH100Iphone17Issue);
    }

    public IFeatureFlagABToggles FeatureFlagABToggles => _featureFlagToggles;
    public ABToggle ShowToneTouchNames { get; }
    public ABToggle ShowIxsavexCoordinates { get; }
    public ABToggle SimulateIsInChina { get; }
    public ABToggle MozartMultiSong { get; }
    public ABToggle FailGetWifiListInMozart { get; }
    public ABToggle FailSetWifiInMozart { get; }
    public ABToggle AlwaysUpdateAllBaldwinPartitions { get; }
    public ABToggle SkipProductNotReleased { get; }
    public ABToggle UseBaldwinAnalytics { get; }
    public ABToggle ResetAtmos { get; }
    public ABToggle ForceColorPicker { get; }
    public ABToggle IntegrationUpdateRepositoryCalranex950 { get; }
    public ABToggle SkipZeroDayUpdateCheck { get; }
    public ABToggle H100IphoneIssue { get; }

    public List<ABToggle> GetToggles()
    {
        // ToList copies the list, so a caller that adds to or removes from the result leaves the
        // stored toggles unchanged.
        var allToggles = _defaultABToggles.ToList();
        // Fetched on every call, because the feature-flag toggles depend on checks made inside
        // GetFeatureFlagABToggles.
        var featureFlagABToggles = _featureFlagToggles.GetFeatureFlagABToggles();
        allToggles.AddRange(featureFlagABToggles);
        return allToggles;
    }

    private ABToggle CreateAndAddABToggle(string name, bool defaultValue = false, Action action = null)
    {
        // Registers the toggle before returning it, so every property assigned in the constructor
        // also appears in GetToggles.
        var toggle = _abToggleFactory.CreateABToggle(name, defaultValue, action);
        _defaultABToggles.Add(toggle);
        return toggle;
    }
}
