/*
 * Base for content entries, filling common metadata from an XML item or container element.
 * SetPropertiesFromElement reads the id attribute and then the child elements by local name,
 * ignoring namespace and case. The class element is mapped to a DlnaType by prefix lookup in
 * DlnaTypeDictionary, and MediaItem calls this base step before reading its own res children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using OneApp.Logging;

namespace OneApp.Sources.Dlna.Models
{
    public class MediaObject
    {
        public const string RootContentId = "0";

        /// <summary>
        /// Keys are matched as prefixes in ToDlnaType, so a longer class such as
        /// object.item.audioItem.musicTrack still maps to Track. No key is a prefix of another, so
        /// dictionary order does not change the result.
        /// </summary>
        internal static readonly Dictionary<string, DlnaType> DlnaTypeDictionary = new Dictionary<string, DlnaType>
        {
            {"object.container.storageFolder", DlnaType.Folder},
            {"object.container.person", DlnaType.Artist},
            {"object.container.album", DlnaType.Album},
            {"object.item.audioItem", DlnaType.Track},
            {"object.container.genre", DlnaType.Genre},
            {"object.container.playlistContainer", DlnaType.Playlist}
        };

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("MediaObject");

        public string ContentId { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Creator { get; set; }
        public string Date { get; set; }
        public string Album { get; set; }
        public string AlbumArtUri { get; set; }
        public Uri ContentUri { get; set; }
        public DlnaType Type { get; set; }

        protected virtual void SetPropertiesFromElement(XElement item)
        {
            // Attribute is a required piece of information.
            ContentId = ContentId ?? item.Attribute("id")?.Value;

            foreach (var element in item.Elements())
            {
                // Local names drop the namespace prefix, so dc:title and upnp:album both match. A
                // repeated element overwrites the earlier one, so the last one wins.
                switch (element.Name.LocalName.ToLower())
                {
                    case "title":
                        Title = element.Value;
                        break;
                    case "artist":
                        Artist = element.Value;
                        break;
                    case "creator":
                        Creator = element.Value;
                        break;
                    case "date":
                        Date = element.Value;
                        break;
                    case "album":
                        Album = element.Value;
                        break;
                    case "albumarturi":
                        AlbumArtUri = element.Value;
                        break;
                    case "class":
                        Type = ToDlnaType(element.Value);
                        break;
                }
            }
        }

        private static DlnaType ToDlnaType(string dlnaType)
        {
            if (dlnaType == null)
                return DlnaType.Unknown;

            // The bare container class has no dictionary key and is treated as a folder.
            if (dlnaType.Equals("object.container", StringComparison.OrdinalIgnoreCase))
                return DlnaType.Folder;

            // Example: object.container.album.musicAlbum matches the album key, while
            // object.item.videoItem matches none and is logged as Unknown.
            var key = DlnaTypeDictionary.Keys
                .FirstOrDefault(key => dlnaType.StartsWith(key, StringComparison.OrdinalIgnoreCase));

            if (key != null)
                return DlnaTypeDictionary[key];

            _logger.Warn($"Unsupported dlnaType: {dlnaType}");
            return DlnaType.Unknown;
        }
    }
}
