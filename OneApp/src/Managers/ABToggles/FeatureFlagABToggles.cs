/*
 * Holds one toggle for switching to the production endpoint and offers it for listing just in
 * internal or debug builds where the feature-flag manager allows an environment switch. The toggle
 * is created in the constructor regardless of those checks, so UseReleaseEndpointValue can be read
 * in any build.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Messaging;

namespace OneApp.Managers.ABToggles;

public class FeatureFlagABToggles : IFeatureFlagABToggles
{
    private const string UseProductionEndpointKey = "Use production (requires force stop)";

    private readonly INavigationService _navigationService;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IFeatureFlagManager _featureFlagManager;

    private readonly ABToggleFactory _abToggleFactory;

    public FeatureFlagABToggles(
        INavigationService navigationService,
        IStorageService storageService,
        ITinyMessengerHub tinyMessengerHub,
        IFeatureFlagManager featureFlagManager)
    {
        _navigationService = navigationService;
        _abToggleFactory = new ABToggleFactory(storageService);
        _tinyMessengerHub = tinyMessengerHub;
        _featureFlagManager = featureFlagManager;
        UseReleaseEndpoint = CreateUseReleaseEndpointABToggle();
    }

    public bool UseReleaseEndpointValue => UseReleaseEndpoint.IsOn;
    public ABToggle UseReleaseEndpoint { get; }

    public List<ABToggle> GetFeatureFlagABToggles()
    {
        var result = new List<ABToggle>();
        // Both checks run on each call, so the returned list is either empty or holds the single
        // endpoint toggle.
        if (StaticBuildTypeManager.IsInternalOrDebug && _featureFlagManager.EnvironmentSwitchEnabled(EvaluationContext.WithoutProductContext))
        {
            result.Add(UseReleaseEndpoint);
        }

        return result;
    }

    private ABToggle CreateUseReleaseEndpointABToggle()
    {
        // The action runs in this order: publish DeleteTokenMessage, publish SignedOutMessage,
        // navigate to the welcome screen, then throw an exception whose message names a forced
        // quit. Both messages and the navigation have therefore already been issued when the
        // exception escapes.
        return _abToggleFactory.CreateABToggle(UseProductionEndpointKey, false, () =>
        {
            _tinyMessengerHub.Publish(new DeleteTokenMessage());
            _tinyMessengerHub.Publish(new SignedOutMessage());
            _navigationService.NavigateToWelcome(WelcomeNavigationOrigin.Other);
            throw new Exception("Force quit due to app environment change");
        });
    }
}
