/*
 * Base model for one play queue entry, plus the factory that turns playable content into entries.
 * The single-content From picks a subclass by the runtime type of the content. The generic From
 * converts a whole list into a new PlayQueue with container metadata. Items received from the
 * server get their Links bound by BindBnrContext, and the delete, insert and move builders derive
 * requests from those links. Subclasses override GetContentProvider and GetPlayableContent, which
 * throw here.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Channels;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItem : IBnrObject
    {
        /// <summary>
        /// Wrapper name used for both the single-item and the whole-queue insert bodies.
        /// </summary>
        public const string WrapName = "playQueueItem";
        public PlayQueueItem() { }

        /// <summary>
        /// Builds an item with null id and null links. The content-based subclass constructors
        /// reach this one.
        /// </summary>
        protected PlayQueueItem(Behaviour? behaviour, 
            int? playNowOffset) : this(null, behaviour, null, playNowOffset)
        {
        }

        /// <summary>
        /// Passes default for the offset, which for int? is null.
        /// </summary>
        protected PlayQueueItem(string id, 
            Behaviour? behaviour, 
            PlayQueueItemLinks links) : this(id, behaviour, links, default)
        {
        }

        protected PlayQueueItem(string id, 
            Behaviour? behaviour, 
            PlayQueueItemLinks links, 
            int? playNowOffset)
        {
            Id = id;
            Behaviour = behaviour;
            Links = links;
            PlayNowOffset = playNowOffset;
        }

        /// <summary>
        /// Gives the same result as the four-argument form with null links.
        /// </summary>
        protected PlayQueueItem(string id, 
            Behaviour? behaviour, int? playNowOffset)
        {
            Id = id;
            Behaviour = behaviour;
            PlayNowOffset = playNowOffset;
            Links = null;
        }

        public string Id { get; set; }

        public Behaviour? Behaviour { get; set; }

        [JsonPropertyName("playNowOffset")]
        public int? PlayNowOffset { get; set; }

        [JsonPropertyName("_links")]
        public PlayQueueItemLinks Links { get; set; }

        public static PlayQueueItem From(PlayableContent content)
        {
            return From(content, null);
        }

        public static PlayQueueItem From(PlayableContent content, Behaviour? behaviour)
        {
            return From(content, behaviour, null);
        }

        /// <summary>
        /// Cases are tested in order, so content matching more than one listed type gets the first
        /// one. Any other type, including null content, falls to default and throws
        /// ArgumentException. MoodWheelItem is the only case given an extra null argument.
        /// </summary>
        public static PlayQueueItem From(PlayableContent content, Behaviour? behaviour, int? playNowOffset)
        {
            switch (content)
            {
                case Album album:
                    return new PlayQueueItemAlbum(album, behaviour, playNowOffset);
                case Track track:
                    return new PlayQueueItemTrack(track, behaviour, playNowOffset);
                case MoodWheelItem moodWheelItem:
                    return new PlayQueueMoodWheelItem(moodWheelItem, behaviour, playNowOffset, null);
                case Artist artist:
                    return new PlayQueueItemArtist(artist, behaviour, playNowOffset);
                case Playlist playlist:
                    return new PlayQueueItemPlaylist(playlist, behaviour, playNowOffset);
                case Station station:
                    return new PlayQueueItemStation(station, behaviour, playNowOffset);
                case FavoriteList favoriteList:
                    return new PlayQueueItemFavoriteList(favoriteList, behaviour, playNowOffset);
                case FavoriteListStation favoriteListStation:
                    return new PlayQueueItemFavoriteListStation(favoriteListStation, behaviour, playNowOffset);
                case FavoriteListChannel favoriteListChannel:
                    return new PlayQueueItemFavoriteListChannel(favoriteListChannel, behaviour, playNowOffset);
                default:
                    throw new ArgumentException("Should not reach this!");
            }
        }

        /// <summary>
        /// Items get no behaviour, and each element gets no play-now offset.
        /// </summary>
        public static PlayQueue From<T>(List<T> contentList, ContainerMetadata containerMetadata) where T : PlayableContent
        {
            return From(contentList, containerMetadata, null);
        }

        /// <summary>
        /// A null list gives an empty queue, not null. Each element is converted in order with the
        /// same behaviour and no offset, so three tracks become three PlayQueueItemTrack entries.
        /// An unsupported element type throws and no queue is returned.
        /// </summary>
        public static PlayQueue From<T>(List<T> contentList, ContainerMetadata containerMetadata, Behaviour? behaviour) where T : PlayableContent
        {
            var playQueueItems = new List<PlayQueueItem>();
            if (contentList != null)
            {
                foreach (var content in contentList)
                {
                    playQueueItems.Add(From(content, behaviour));
                }
            }
            return new PlayQueue(playQueueItems, containerMetadata);
        }

        public virtual void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindBnrContext(protocolApi, path);
        }

        /// <summary>
        /// Throws NotImplementedException unless a subclass overrides it, as the album and artist
        /// items do.
        /// </summary>
        public virtual ContentProvider? GetContentProvider()
        {
            throw new NotImplementedException();
        }
        
        public virtual PlayableContent GetPlayableContent()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The delete carries no body, and its response is unwrapped with (false, 1) like the other
        /// write requests here.
        /// </summary>
        public BnrRequest<EmptyBody> BuildDeleteRequest() =>
            Links?.GetDeleteRequestBuilder()?.UseDelete()
                .UnwrapResponse(false, 1)
                .Build();

        /// <summary>
        /// Because of the null-conditional chain, the content is converted only when Links and a
        /// builder exist. At that point an unsupported content type throws instead of returning
        /// null. The item is posted wrapped under playQueueItem.
        /// </summary>
        public BnrRequest<PlayQueue> BuildInsertBeforeRequest(PlayableContent content) =>
            Links?.GetInsertBeforeRequestBuilder()?.UsePost(new Wrapper<PlayQueueItem>(From(content), WrapName))
                .UnwrapResponse()
                .Build();

        /// <summary>
        /// A list is sent as one PlayQueue with the given container metadata, still wrapped under
        /// playQueueItem.
        /// </summary>
        public BnrRequest<PlayQueue> BuildInsertBeforeRequest(List<PlayableContent> content, ContainerMetadata containerMetadata) =>
            Links?.GetInsertBeforeRequestBuilder()
                ?.UsePost(new Wrapper<PlayQueue>(From(content, containerMetadata), WrapName))
                .UnwrapResponse()
                .Build();

        public BnrRequest<PlayQueue> BuildInsertAfterRequest(PlayableContent content) =>
            Links?.GetInsertAfterRequestBuilder()?.UsePost(new Wrapper<PlayQueueItem>(From(content), WrapName))
                .UnwrapResponse()
                .Build();

        public BnrRequest<PlayQueue> BuildInsertAfterRequest(List<PlayableContent> contentList, ContainerMetadata containerMetadata) =>
            Links?.GetInsertAfterRequestBuilder()?.UsePost(new Wrapper<PlayQueue>(From(contentList, containerMetadata), WrapName))
                .UnwrapResponse()
                .Build();

        /// <summary>
        /// The beforeId goes into the movebeforeid parameter of the move path, and the POST body is
        /// empty. A null link, binder or builder anywhere in the chain yields null.
        /// </summary>
        public BnrRequest<PlayQueue> BuildMoveRequest(string beforeId) =>
            Links?.GetMovePathBinder()?
                .BindParam("movebeforeid", beforeId)
                .GetRequestBuilder()?.UsePost(new EmptyBody())
                .UnwrapResponse(false, 1)
                .Build();
    }
}
