/*
 * Source manager used when the product offers no source control. The constructor derives one
 * Source from the ProductInfo and seeds three BehaviorSubjects. Any subscriber therefore receives
 * a Success observation at once: an empty source list, and that same Source as both active and
 * secondary. Every method forwards to DebugTask.ShouldNotBeCalledAsync with no fallback value,
 * only the result type.
 */
using System.Reactive.Subjects;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableSourceManager : IProductSourceManager
{
    public UnavailableSourceManager(ProductInfo productInfo)
    {
        ActiveSource = new Source(productInfo);
        // BehaviorSubject replays its latest value to each new subscriber, so late subscribers
        // still see the seeded observation instead of waiting for one.
        SourceListObservable = new BehaviorSubject<Observation<List<Source>>>(Observation<List<Source>>.Success(new List<Source>()));
        ActiveSourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(ActiveSource));
        // The secondary stream reuses the active Source instance, so both streams report the same
        // source.
        SecondarySourceObservable = new BehaviorSubject<Observation<Source>>(Observation<Source>.Success(ActiveSource));
    }

    public IObservable<Observation<List<Source>>> SourceListObservable { get; }
    public IObservable<Observation<Source>> ActiveSourceObservable { get; }
    public IObservable<Observation<Source>> SecondarySourceObservable { get; }

    /// <summary>
    /// Set once in the constructor; GetActiveSourceAsync does not read it and instead forwards to
    /// DebugTask.
    /// </summary>
    public Source ActiveSource { get; }
    public IChromeCastManager ChromeCast { get; }

    public Task<Source?> GetActiveSourceAsync() => DebugTask.ShouldNotBeCalledAsync<Source?>();

    public Task SynchronizeSourcesFromProductAsync() => DebugTask.ShouldNotBeCalledAsync();

    public Task<bool> SetSourceAsync(Source source) => DebugTask.ShouldNotBeCalledAsync<bool>();
    /// <summary>
    /// overrideNewApi is ignored, like every other argument in this class.
    /// </summary>
    public Task<bool> SetSourceAsync(string sourceId, bool overrideNewApi = false) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<List<HdmiInputSettings>?> GetHdmiInputsAsync() => DebugTask.ShouldNotBeCalledAsync<List<HdmiInputSettings>?>();
    public Task<HdmiInputSettings?> GetHdmiInputSettingsAsync(string id) => DebugTask.ShouldNotBeCalledAsync<HdmiInputSettings?>();
    public Task<bool> SetHdmiInputSettingsAsync(string id, HdmiInputSettings settings) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task SetSoundModeAsync(string source, string soundModeId) => DebugTask.ShouldNotBeCalledAsync();
    public Task SetSoundDelayAsync(string source, int delay) => DebugTask.ShouldNotBeCalledAsync();
    public Task SetRemoteListAsync(string source, RemoteListSelection selectedItem) => DebugTask.ShouldNotBeCalledAsync();

    public Task<List<Source>> GetAllRemoteSourcesAsync(bool useFilter, bool useNormalFilter) => DebugTask.ShouldNotBeCalledAsync<List<Source>?>();
    public Task<bool> SetFriendlyNameAsync(string source, string friendlyName) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSourcePositionAsync(string sourceId, int index) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> EnableSourceAsync(string sourceId) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> DisableSourceAsync(string sourceId) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> IsClassicsAdapterConnectedAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// The Task&lt;bool&gt; from the call is returned as a plain Task, so callers never see the
    /// bool.
    /// </summary>
    public Task RemoveSpotifyCredentialsAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();
}
