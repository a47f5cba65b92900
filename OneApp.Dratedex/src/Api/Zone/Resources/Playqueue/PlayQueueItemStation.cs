/*
 * Play queue item wrapping a radio station. It can be deserialized through the parameterless
 * constructor, with StationJsonConverter reading the station property.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Services;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemStation : PlayQueueItem
    {
        [JsonConstructor]
        public PlayQueueItemStation()
        {
        }

        /// <summary>
        /// Unlike the other content constructors, this one passes the station's Id to the base, so
        /// a null station throws NullReferenceException here.
        /// </summary>
        public PlayQueueItemStation(Station station, Behaviour? behaviour, int? playNowOffset) : base(station.Id, behaviour, playNowOffset)
        {
            Station = station;
        }
        
        public PlayQueueItemStation(string id, Behaviour? behaviour, PlayQueueItemLinks links, Station station) : base(id, behaviour, links)
        {
            Station = station;
        }

        [JsonPropertyName("station")]
        [JsonConverter(typeof(StationJsonConverter))]
        public Station Station { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            // Gives null when the station is unset, for example when the JSON had no station.
            return Station?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return Station;
        }
    }
}
