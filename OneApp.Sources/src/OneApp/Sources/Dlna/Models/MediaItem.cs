/*
 * Builds a playable track from an item element. The base class fills the common metadata, then the
 * res children are scanned to choose one audio stream. The chosen resource's text becomes
 * StreamUri and part of its protocolInfo becomes StreamType; StreamUri also serves as the ITrack
 * Id and SourceUrl. Image, artist and album objects are built from AlbumArtUri, Artist and Album
 * on access, with the image created once and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;

namespace OneApp.Sources.Dlna.Models
{
    public class MediaItem : MediaObject, ITrack, IContentItem
    {
        private const string ResourceString = "res";

        /// <summary>
        /// Greedy capture from after "get:*:" up to the last colon. Example:
        /// "http-get:*:audio/mpeg:*" yields "audio/mpeg".
        /// </summary>
        private static readonly Regex _regex = new Regex("get:\\*:(.*):", RegexOptions.IgnoreCase);

        private IImage _image;

        public string StreamUri { get; set; }
        public string StreamType { get; set; }

        // ITrack
        public string Id => StreamUri;

        public string SourceId => ContentId;

        public ContentSource ContentSource => ContentSource.Dlna;

        /// <summary>
        /// Always 0; no duration attribute of the res elements is read.
        /// </summary>
        public int Duration => 0;

        public string SourceUrl => StreamUri;

        public bool Readable => true;

        /// <summary>
        /// Created on first access and cached, so MainArtist and Album attach the same image
        /// instance.
        /// </summary>
        IImage ITrack.Image => _image ?? (_image = new DlnaImage(AlbumArtUri));

        /// <summary>
        /// A new artist object is built on every access.
        /// </summary>
        public IArtist MainArtist => new DlnaArtist(Artist) { Image = ((ITrack)this).Image };

        IAlbum ITrack.Album => new DlnaAlbum(Album) { Image = ((ITrack)this).Image };

        public static MediaItem Create(XElement element)
        {
            var item = new MediaItem();
            item.SetPropertiesFromElement(element);
            return item;
        }

        protected override void SetPropertiesFromElement(XElement item)
        {
            base.SetPropertiesFromElement(item);

            var resourceElements = item.Elements()
                .Where(childElement => ResourceString.Equals(childElement.Name.LocalName, StringComparison.OrdinalIgnoreCase));
            SetBestStreamFromResources(resourceElements);
        }

        private static int GetBitDepth(XElement element)
        {
            return GetInt(element, "bitsPerSample");
        }

        private static int GetBitRate(XElement element)
        {
            return GetInt(element, "bitrate");
        }

        private static int GetInt(XElement element, string attributeName)
        {
            // A missing or non-numeric attribute yields 0, so such a resource ranks lowest.
            if (!int.TryParse(element.Attribute(attributeName)?.Value ?? string.Empty, out var number))
                return 0;

            return number;
        }

        /// <summary>
        /// Prefers higher bitsPerSample, then higher bitrate at equal depth, and skips non-audio
        /// resources. Example: A (16 bit, 1411), B (24 bit, 2304), C (24 bit, 4608): A is taken
        /// because nothing is set yet, B replaces it on depth, and C replaces B on bitrate. While
        /// StreamUri or StreamType is blank, the next audio resource replaces the pick whatever its
        /// quality.
        /// </summary>
        private void SetBestStreamFromResources(IEnumerable<XElement> resourceElements)
        {
            var currentBitRate = 0;
            var currentBitDepth = 0;

            // Iterate "res" nodes and decide which we want to use.
            foreach (var resourceElement in resourceElements)
            {
                var protocolInfo = resourceElement.Attribute("protocolInfo")?.Value ?? string.Empty;

                // Only consider audio streams.
                if (protocolInfo.IndexOf("audio", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                // Check bit depth.
                var newBitDepth = GetBitDepth(resourceElement);

                // The blank-stream check also lets a resource with depth 0 win when it comes
                // first.
                if (newBitDepth > currentBitDepth || !HasValidStreamTypeAndUri())
                {
                    // The bit rate of this pick is recorded here, so a later resource of the same
                    // depth is compared against it.
                    currentBitDepth = newBitDepth;
                    currentBitRate = GetBitRate(resourceElement);
                    SetStreamTypeAndUri(protocolInfo, resourceElement.Value);
                }
                else if (newBitDepth == currentBitDepth)
                {
                    // If bit depth is same as before, check bit rate.
                    var newbitrate = GetBitRate(resourceElement);

                    // Equal bitrate keeps the earlier resource.
                    if (newbitrate <= currentBitRate)
                        continue;

                    currentBitRate = newbitrate;
                    SetStreamTypeAndUri(protocolInfo, resourceElement.Value);
                }
            }
        }

        private void SetStreamTypeAndUri(string protocolInfo, string streamUri)
        {
            var match = _regex.Match(protocolInfo);
            // Without a match, StreamType keeps its previous value while StreamUri is still
            // replaced.
            if (match.Success && match.Groups.Count > 0)
                StreamType = match.Groups[1].Value;

            StreamUri = streamUri;
        }

        private bool HasValidStreamTypeAndUri()
        {
            return !string.IsNullOrWhiteSpace(StreamUri) && !string.IsNullOrWhiteSpace(StreamType);
        }
    }
}
