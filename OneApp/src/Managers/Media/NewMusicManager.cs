/*
 * Front for the app's music providers. It exposes the Tidal and Deezer managers and the Deezer
 * API, each created on first access through Lazy. It also exposes the playback executor for the
 * selected provider. The selection lives in a MusicProviderDecisionMaker. ContentExecutor is
 * resolved from the service container on first read and cached. SetSelectedMusicProviderAsync
 * stores a new choice and replaces the cached executor, so later reads use the new provider.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Core.Models.Product.Media;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Access.Interfaces;
using OneApp.Sources.Tidal.Managers;
using OneApp.Sources.Tidal.Managers.Interfaces;

namespace OneApp.Managers.Media;

public class NewMusicManager : INewMusicManager
{
    private readonly Lazy<ITidalMusicManager> _tidalMusicManager;
    private readonly Lazy<IDeezerMusicManager> _deezerMusicManager;
    private readonly Lazy<IDeezerApi> _deezerApi;
    private readonly MusicProviderDecisionMaker _musicProviderDecisionMaker;
    /// <summary>
    /// Cached executor. It is null until ContentExecutor is first read or a provider is set.
    /// </summary>
    private IContentPlaybackExecutor? _contentExecutor;
        
    public NewMusicManager(
        IAppServices appServices, 
        Lazy<ITidalMusicManager> tidalMusicManager, 
        Lazy<IDeezerMusicManager> deezerMusicManager, 
        IDeezerIdentity deezerIdentity, 
        ITidalIdentity tidalIdentity,
        Lazy<IDeezerApi> deezerApi)
    {
        _tidalMusicManager = tidalMusicManager;
        _deezerMusicManager = deezerMusicManager;
        _deezerApi = deezerApi;

        _musicProviderDecisionMaker = new MusicProviderDecisionMaker(appServices, deezerIdentity,  tidalIdentity);
        // Starts empty. The setter is private, and nothing in this class assigns it again.
        PlayingContentId = string.Empty;
    }

    public string PlayingContentId { get; private set; }

    public ITidalMusicManager TidalMusicManager
    {
        get => _tidalMusicManager.Value;
    }

    public IDeezerApi DeezerApi
    {
        get => _deezerApi.Value;
    }

    public IDeezerMusicManager DeezerMusicManager
    {
        get => _deezerMusicManager.Value;
    }

    public MusicProviderTypesEnum SelectedMusicProvider
    {
        get => _musicProviderDecisionMaker.SelectedMusicProvider;
    }

    /// <summary>
    /// Resolved once from the selection at first read and then reused. When no provider has been
    /// chosen, the token-based default at that moment is the one cached.
    /// </summary>
    public IContentPlaybackExecutor ContentExecutor => _contentExecutor ??= GetContentExecutor(_musicProviderDecisionMaker.SelectedMusicProvider);

    public async Task SetSelectedMusicProviderAsync(MusicProviderTypesEnum selectedMusicProvider)
    {
        // For Tidal, the subscription data is refreshed and awaited before anything else. If that
        // call throws, neither the stored choice nor the executor changes.
        if (selectedMusicProvider == MusicProviderTypesEnum.Tidal)
        {
            await TidalMusicManager.TidalUserSubscriptionManager.UpdateSubscriptionDataAsync();
        }
        
        _musicProviderDecisionMaker.SetSelectedMusicProvider(selectedMusicProvider);

        // Replaced after the choice is saved, so later ContentExecutor reads return the executor
        // for the new provider.
        _contentExecutor = GetContentExecutor(selectedMusicProvider);
    }

    /// <summary>
    /// Resolves the executor through ServiceHelper. Any provider other than Tidal or Deezer,
    /// including None, throws ArgumentException. Through SetSelectedMusicProviderAsync, that throw
    /// happens after the decision maker has already saved the choice.
    /// </summary>
    private IContentPlaybackExecutor GetContentExecutor(MusicProviderTypesEnum selectedMusicProvider)
    {
        return selectedMusicProvider switch
        {
            MusicProviderTypesEnum.Tidal => ServiceHelper.GetService<TidalContentExecutor>(),
            MusicProviderTypesEnum.Deezer => ServiceHelper.GetService<DeezerContentExecutor>(),
            _ => throw new ArgumentException($"Unable to set content executor - invalid Music provider")
        };
    }
}
