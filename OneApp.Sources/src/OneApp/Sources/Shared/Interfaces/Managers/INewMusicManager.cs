/*
 * Single access point to the Tidal and Deezer music managers, the Deezer API and the playback
 * executor, tracking which provider is selected and the id of the content playing.
 */
using OneApp.Core.Models.Product.Media;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Tidal.Managers.Interfaces;
using System.Threading.Tasks;

namespace OneApp.Sources.Shared.Interfaces.Managers
{
    public interface INewMusicManager
    {
        string PlayingContentId { get; }

         ITidalMusicManager TidalMusicManager { get; }

         IDeezerMusicManager DeezerMusicManager { get; }

         MusicProviderTypesEnum SelectedMusicProvider { get; }

         IDeezerApi DeezerApi { get; }
         IContentPlaybackExecutor ContentExecutor { get; }

         Task SetSelectedMusicProviderAsync(MusicProviderTypesEnum selectedMusicProvider);
    }
}
