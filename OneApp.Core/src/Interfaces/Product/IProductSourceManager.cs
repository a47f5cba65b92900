/*
 * Manages a product's input sources. It publishes the source list, the active source and a
 * secondary source as observables of Observation-wrapped values. It also offers synchronous and
 * awaited access to the active source and per-source settings such as HDMI, sound mode, delay,
 * position, name and enablement. SynchronizeSourcesFromProductAsync pulls the product's state so
 * the observables and ActiveSource can reflect it.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Utilities;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSourceManager
    {
        IObservable<Observation<List<Source>>> SourceListObservable { get; }

        IObservable<Observation<Source>> ActiveSourceObservable { get; }

        IObservable<Observation<Source>> SecondarySourceObservable { get; }

        /// <summary>
        /// A cached value read without awaiting; GetActiveSourceAsync fetches it asynchronously
        /// instead.
        /// </summary>
        Source ActiveSource { get; }

        IChromeCastManager ChromeCast { get; }

        Task<Source> GetActiveSourceAsync();

        Task SynchronizeSourcesFromProductAsync();

        Task<bool> SetSourceAsync(Source source);

        /// <summary>
        /// An overload that selects by id; overrideNewApi defaults to false.
        /// </summary>
        Task<bool> SetSourceAsync(string sourceId, bool overrideNewApi = false);

        Task<List<HdmiInputSettings>> GetHdmiInputsAsync();

        Task<HdmiInputSettings> GetHdmiInputSettingsAsync(string id);

        Task<bool> SetHdmiInputSettingsAsync(string id, HdmiInputSettings settings);

        Task SetSoundModeAsync(string source, string soundModeId);

        Task SetSoundDelayAsync(string source, int delay);

        Task SetRemoteListAsync(string source, RemoteListSelection item);

        /// <summary>
        /// Two filter switches: usefilter defaults to true, useNormalFilter to false.
        /// </summary>
        Task<List<Source>> GetAllRemoteSourcesAsync(bool usefilter = true, bool useNormalFilter = false);

        Task<bool> SetSourcePositionAsync(string sourceId, int index);

        Task<bool> SetFriendlyNameAsync(string source, string friendlyName);

        Task<bool> EnableSourceAsync(string sourceId);

        Task<bool> DisableSourceAsync(string sourceId);

        Task<bool> IsClassicsAdapterConnectedAsync();

        Task RemoveSpotifyCredentialsAsync();
    }
}
