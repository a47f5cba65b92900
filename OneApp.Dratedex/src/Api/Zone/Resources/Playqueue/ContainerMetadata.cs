/*
 * Records which container a play queue came from. The constructor maps the ContainerType to one
 * provider model built from the container id and leaves the other provider properties null. Dlna
 * kinds keep the id as a string, while Deezer and Tidal kinds need the id to parse as a long.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Logging;
using Deezer = OneApp.Dratedex.Api.Content.Models.Deezer;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class ContainerMetadata
    {
        /// <summary>
        /// Shared by every instance and used only to report container types that the constructor
        /// does not handle.
        /// </summary>
        private static readonly ILogger Logger = LoggerFactory.CreateLogger("ContainerMetadata");
        
        [JsonConstructor]
        public ContainerMetadata()
        {
        }
        
        public ContainerMetadata(ContainerType type, string containerId)
        {
            Type = type;
            switch (Type)
            {
                case ContainerType.DlnaArtist:
                case ContainerType.DlnaAlbum:
                case ContainerType.DlnaPlayList:
                    Dlna = new Dlna(containerId, null);
                    Deezer = null;
                    break;
                case ContainerType.DeezerArtist:
                case ContainerType.DeezerAlbum:
                case ContainerType.DeezerPlayList:
                    // An id that is not a valid long, such as "abc", fails the parse. The instance
                    // then keeps only its Type, and Deezer, Dlna and Tidal all stay null.
                    if (long.TryParse(containerId, out var result))
                    {
                        Deezer = new Deezer(result);
                        Dlna = null;
                    }
                    break;
                case ContainerType.TidalPlayList:
                case ContainerType.TidalArtist:
                case ContainerType.TidalAlbum:
                    if (long.TryParse(containerId, out var resultT))
                    {
                        Tidal = new Tidal(resultT);
                        Dlna = null;
                        Deezer = null;
                    }
                    break;
                // Unlisted types are logged as errors rather than thrown, so construction still
                // succeeds and leaves only Type set.
                default:
                    Logger.Error($"ContainerType {Type} not supported.");
                    Dlna = null;
                    Deezer = null;
                    break;
            }
        }

        public ContainerType Type { get; }
        public Deezer Deezer { get; }
        public Dlna Dlna { get; }
        public Tidal Tidal { get; }
    }
}
