/*
 * Translates BNR play queue, source and playback types into the app's playback models. Queue items
 * are classified by the content that GetPlayableContent returns. Source types are mapped name for
 * name, and source strings and source ids have their own parsing. Playback states and image lists
 * are converted as well.
 */
using System;
using System.Linq;
using OneApp.Core.Models.Playback;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Channels;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Api.Zone.Resources.Source;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class PlayQueueExtensions
	{
		public static PlaybackNodeType ToPlaybackNodeType(this PlayQueueItem playQueueItem)
		{
			// Content types not listed here, including null, give Unknown.
			switch (playQueueItem.GetPlayableContent())
			{
				case Track _:
					return PlaybackNodeType.Local;

				case DeezerStation _:
					return PlaybackNodeType.Streamed;

				// TuneIn and favourite-list stations both count as radio, while Deezer stations
				// count as streamed.
				case TuneInStation _:
				case FavoriteListStation _:
					return PlaybackNodeType.Radio;

				default:
					return PlaybackNodeType.Unknown;
			}
		}

		public static string ConstructDisplayName(this PlayQueueItem playQueueItem)
		{
			// The content type decides which wrapper class the item is cast to. If the item is not
			// that wrapper, or any link in the chain is null, the result is null.
			switch (playQueueItem.GetPlayableContent())
			{
				case Track _:
					return (playQueueItem as PlayQueueItemTrack)?.Track?.Name;

				case Station _:
					return (playQueueItem as PlayQueueItemStation)?.Station?.Name;

				case FavoriteListStation _:
					return (playQueueItem as PlayQueueItemFavoriteListStation)?.FavoriteListStation?.Station?.Name;

				case FavoriteListChannel _:
					return (playQueueItem as PlayQueueItemFavoriteListChannel)?.FavoriteListChannel?.Channel?.Name;
			}
			// Content types without a case have no display name.
			return null;
		}

		/// <summary>
		/// Each listed BnrSourceType maps to the SourceType of the same name.
		/// </summary>
		public static SourceType ToSourceType(this BnrSourceType bnrSourceType)
		{
			switch (bnrSourceType)
			{
				case BnrSourceType.Tidal:
					return SourceType.Tidal;
				case BnrSourceType.Music:
					return SourceType.Music;
				case BnrSourceType.Deezer:
					return SourceType.Deezer;
				case BnrSourceType.DeezerDlna:
					return SourceType.DeezerDlna;
				case BnrSourceType.Radio:
					return SourceType.Radio;
				case BnrSourceType.NetRadio:
					return SourceType.NetRadio;
				case BnrSourceType.TuneIn:
					return SourceType.TuneIn;
				case BnrSourceType.Bluetooth:
					return SourceType.Bluetooth;
				case BnrSourceType.TosLink:
					return SourceType.TosLink;
				case BnrSourceType.LineIn:
					return SourceType.LineIn;
				case BnrSourceType.Spotify:
					return SourceType.Spotify;
				case BnrSourceType.Gc4A:
					return SourceType.Gc4A;
				case BnrSourceType.AirPlay:
					return SourceType.AirPlay;
				case BnrSourceType.QPlay:
					return SourceType.QPlay;
				case BnrSourceType.Tv:
					return SourceType.Tv;
				case BnrSourceType.Unknown:
					return SourceType.Unknown;
				case BnrSourceType.Hdmi:
					return SourceType.Hdmi;
				case BnrSourceType.Cd:
					return SourceType.Cd;
				case BnrSourceType.AAux:
					return SourceType.AAux;
				case BnrSourceType.AMem:
					return SourceType.AMem;
				case BnrSourceType.DvbRadio:
					return SourceType.DvbRadio;
				case BnrSourceType.Sat:
					return SourceType.Sat;
				case BnrSourceType.Wpl:
					return SourceType.Wpl;
				case BnrSourceType.Pl:
					return SourceType.Pl;
				case BnrSourceType.RalvinexRadio:
					return SourceType.RalvinexRadio;
			}
			// Values without a case fall to Other. This is separate from Unknown, since
			// BnrSourceType.Unknown maps to SourceType.Unknown.
			return SourceType.Other;
		}

		/// <summary>
		/// Matching ignores case; null and unlisted strings give Unknown.
		/// </summary>
		public static BnrSourceType GetSourceTypeMk1(this string source)
		{
			switch (source?.ToLower())
			{
				case "airplay":
					return BnrSourceType.AirPlay;
				// The string netradio maps to TuneIn rather than NetRadio.
				case "netradio":
					return BnrSourceType.TuneIn;
				case "linein":
				case "line-in":
					return BnrSourceType.LineIn;
				case "spotify":
					return BnrSourceType.Spotify;
				case "qplay":
					return BnrSourceType.QPlay;
			}
			return BnrSourceType.Unknown;
		}

		public static BnrSourceType GetSourceTypeMK1BySourceId(this string sourceId)
		{
			// Uses the text before the first colon, so "airplay:42" gives "airplay" and then
			// AirPlay. An id with no colon makes IndexOf return -1, and Substring then throws
			// ArgumentOutOfRangeException; a null id throws NullReferenceException.
			return GetSourceTypeMk1(sourceId.Substring(0, sourceId.IndexOf(":", StringComparison.Ordinal)));
		}

		public static PlaybackState ToPlaybackState(this State state)
		{
			switch (state)
			{
				// Preparing counts as playing.
				case State.Preparing:
				case State.Play:
					return PlaybackState.Playing;
				case State.Pause:
					return PlaybackState.Paused;
				case State.Stop:
					return PlaybackState.Stopped;
				case State.Wind:
					return PlaybackState.FastForward;
				case State.Rewind:
					return PlaybackState.Rewind;
			}
			// States without a case default to Paused.
			return PlaybackState.Paused;
		}

		public static BnrImage Convert(this ImageList imageList)
		{
			var bnrImage = new BnrImage();
			// Each entry's Size is stored as its string form.
			bnrImage.AddRange(imageList.Select(i => new Api.Common.ImageInfo {MediaType = i.MediaType, Size = i.Size.ToString(), Url = i.Url}));
			return bnrImage;
		}
	}
}
