/*
 * Tracks whether the user has chosen Tidal or Deezer as the music provider and keeps that choice
 * in the app's preference storage under a fixed key. The constructor loads the stored value once.
 * SetSelectedMusicProvider updates the in-memory field and then writes it back.
 * SelectedMusicProvider returns the field, and only when it holds None does it decide from the
 * Tidal and Deezer identities' token and subscription state.
 */
using System.Text.Json;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Models.Product.Media;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Tidal.Access;

namespace OneApp.Application.Helpers.Music;

public class MusicProviderDecisionMaker
{
	private const string ActivelySelectedMusicProviderStorageKey = "SelectedMusicProviderStorageKey";

	private readonly IAppServices _appServices;

	private readonly IDeezerIdentity _deezerIdentity;

	private readonly ITidalIdentity _tidalIdentity;

	private MusicProviderTypesEnum _activelySelectedMusicProvider;

	private static readonly ILogger _logger = LoggerFactory.CreateLogger("MusicProviderDecisionMaker");

	public MusicProviderTypesEnum SelectedMusicProvider => GetSelectedMusicProviderOrDefault(_activelySelectedMusicProvider);

	public MusicProviderDecisionMaker(IAppServices appServices, IDeezerIdentity deezerIdentity, ITidalIdentity tidalIdentity)
	{
		_appServices = appServices;
		_deezerIdentity = deezerIdentity;
		_tidalIdentity = tidalIdentity;
		_activelySelectedMusicProvider = GetSelectedProdiverSafe();
	}

	public void SetSelectedMusicProvider(MusicProviderTypesEnum selectedMusicProvider)
	{
		_logger.Info($"Setting selected music provider to {selectedMusicProvider}");
		_activelySelectedMusicProvider = selectedMusicProvider;
		PersistSelectedMusicProvider(selectedMusicProvider);
	}

	private MusicProviderTypesEnum GetSelectedProdiverSafe()
	{
		// Any stored value other than Tidal maps to Deezer, including the None default used when
		// nothing is stored, so the field starts as either Tidal or Deezer.
		MusicProviderTypesEnum musicProviderTypesEnum = _appServices.Storage.LoadPreference("SelectedMusicProviderStorageKey", MusicProviderTypesEnum.None);
		if (musicProviderTypesEnum != MusicProviderTypesEnum.Tidal)
		{
			return MusicProviderTypesEnum.Deezer;
		}
		return MusicProviderTypesEnum.Tidal;
	}

	private MusicProviderTypesEnum GetSelectedMusicProviderOrDefault(MusicProviderTypesEnum activelySelectedMusicProvider)
	{
		if (activelySelectedMusicProvider == MusicProviderTypesEnum.None)
		{
			return GetMusicProviderWhenNoneHasBeenSelected();
		}
		return activelySelectedMusicProvider;
	}

	/// <summary>
	/// Tidal wins whenever it has a valid token. Deezer is picked only with a valid token and a
	/// premium account. With neither, Tidal is the default.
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
		_appServices.Storage.SavePreference("SelectedMusicProviderStorageKey", JsonSerializer.Serialize(selectedMusicProvider));
	}
}
