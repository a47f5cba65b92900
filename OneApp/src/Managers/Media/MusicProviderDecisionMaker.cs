/*
 * Holds the user's chosen music provider in a field and in preference storage, and resolves a
 * provider when none is chosen. The stored choice is loaded once, in the constructor.
 * SetSelectedMusicProvider updates the field and saves the value. SelectedMusicProvider returns
 * the chosen value unless it is None. In that case it picks a provider from the current Tidal and
 * Deezer token state on each read, without saving the result.
 */
using System.Text.Json;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Models.Product.Media;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Tidal.Access;

namespace OneApp.Managers.Media;

public class MusicProviderDecisionMaker{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MusicProviderDecisionMaker));
    /// <summary>
    /// Storage key under which the chosen provider is both saved and loaded.
    /// </summary>
    private const string ActivelySelectedMusicProviderStorageKey = "SelectedMusicProviderStorageKey";
    
    private readonly IAppServices _appServices;
    private readonly IDeezerIdentity _deezerIdentity;
    private readonly ITidalIdentity _tidalIdentity;

    /// <summary>
    /// Holds None until a choice is loaded or set. None means the default is worked out from token
    /// state on each read of SelectedMusicProvider.
    /// </summary>
    private MusicProviderTypesEnum _activelySelectedMusicProvider;

    public MusicProviderDecisionMaker(IAppServices appServices, IDeezerIdentity deezerIdentity, ITidalIdentity tidalIdentity)
    {
        _appServices = appServices;
        _deezerIdentity = deezerIdentity;
        _tidalIdentity = tidalIdentity;
        _activelySelectedMusicProvider = GetSelectedProdiverSafe();
    }

    public MusicProviderTypesEnum SelectedMusicProvider
    {
        get => GetSelectedMusicProviderOrDefault(_activelySelectedMusicProvider);
    }

    public void SetSelectedMusicProvider(MusicProviderTypesEnum selectedMusicProvider)
    {
        _logger.Info($"Setting selected music provider to {selectedMusicProvider}");
        _activelySelectedMusicProvider = selectedMusicProvider;

        PersistSelectedMusicProvider(selectedMusicProvider);
    }

    private MusicProviderTypesEnum GetSelectedProdiverSafe()
    {
        // None is passed as the fallback value, which leads SelectedMusicProvider to use the
        // token-based default.
        return _appServices.Storage.LoadAndDeserializePreference(ActivelySelectedMusicProviderStorageKey, MusicProviderTypesEnum.None);
    }

    private MusicProviderTypesEnum GetSelectedMusicProviderOrDefault(MusicProviderTypesEnum activelySelectedMusicProvider)
    {
        if (activelySelectedMusicProvider == MusicProviderTypesEnum.None)
        {
            return GetMusicProviderWhenNoneHasBeenSelected();
        }
        else
        {
            return activelySelectedMusicProvider;   
        }
    }

    /// <summary>
    /// Priority order: a valid Tidal token wins, Deezer needs both a valid token and premium
    /// status, and Tidal is the fallback. For example, a premium Deezer login with no Tidal token
    /// gives Deezer, while a non-premium Deezer login gives Tidal. This method never returns None.
    /// </summary>
    private MusicProviderTypesEnum GetMusicProviderWhenNoneHasBeenSelected()
    {
        if (_tidalIdentity.HasValidAccessToken)
        {
            return MusicProviderTypesEnum.Tidal;
        }

        if (_deezerIdentity.HasValidAccessToken && _deezerIdentity.IsPremiumUser)
        {
            return MusicProviderTypesEnum.Deezer;
        }

        return MusicProviderTypesEnum.Tidal;
    }

    private void PersistSelectedMusicProvider(MusicProviderTypesEnum selectedMusicProvider)
    {
        // The value is JSON-serialized before being handed to the storage call under the same key
        // the constructor loads.
        _appServices.Storage.SerializeAndSavePreference(ActivelySelectedMusicProviderStorageKey, JsonSerializer.Serialize(selectedMusicProvider));
    }
}
