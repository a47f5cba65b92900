/*
 * Turns the device's playback data into app playback models. The metadata conversion fills every
 * field and hands encoding, channel processing and the remote leader to the overloaded Convert
 * helpers below, which the compiler picks by argument type. Separate mappings turn rendering
 * states and source name strings into app enums. All methods are static and keep no state, so they
 * can be called in any order. Two rendering-state mappings exist, one on the raw value and one on
 * the wrapper, and they disagree for some values; the two string mappings also treat "deezer"
 * differently.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Utilities;
using System;
using System.Linq;
using System.Text;
using PlaybackState = OneApp.Core.Models.Playback.PlaybackState;

namespace OneApp.Mozart.Extensions;

/// <summary>
/// Converts now-playing metadata, rendering state and source names from the device into app
/// playback models.
/// </summary>
internal static class MozartPlaybackExtensions
{
	/// <summary>
	/// Every nullable string becomes an empty string and missing collections become empty lists, so
	/// consumers need no null checks. A missing duration in seconds becomes 0.
	/// </summary>
	static internal Core.Models.Product.Playback.PlaybackContentMetadata Convert(this MozartPlaybackContentMetadata notification)
	{
		// The nested Convert calls resolve by argument type to the overloads below. A missing
		// remote leader is replaced by an empty device leader before conversion, so RemoteLeader
		// is always an object here, with FriendlyName and Jid null when the device sent none.
		// Numeric fields such as Bitrate, Samplerate and Track are assigned directly with no
		// defaults applied. Art items are converted one by one, using the same empty-string rule
		// as the top-level strings.
		return new Core.Models.Product.Playback.PlaybackContentMetadata
		{
			AlbumName = notification.AlbumName ?? string.Empty,
			Art = notification.Art?.Select(s => new Core.Models.Product.Playback.MetadataArt
			{
				HasLocalImage = s.HasLocalImage,
				Key = s.Key ?? string.Empty,
				Size = s.Size ?? string.Empty,
				Type = s.Type ?? string.Empty,
				Url = s.Url ?? string.Empty
			}).ToList() ?? [],
			ArtistName = notification.ArtistName ?? string.Empty,
			Bitdepth = notification.Bitdepth,
			Bitrate = notification.Bitrate,
			ContainerName = notification.ContainerName ?? string.Empty,
			Encoding = Convert(notification.Encoding),
			Genre = notification.Genre ?? string.Empty,
			Id = notification.Id,
			InputChannelProcessing = Convert(notification.InputChannelProcessing),
			InputChannels = notification.InputChannels,
			IsExplicit = notification.IsExplicit,
			Organization = notification.Organization ?? string.Empty,
			OutputChannelProcessing = Convert(notification.OutputChannelProcessing),
			OutputChannels = notification.OutputChannels,
			QueueId = notification.QueueId,
			RemoteLeader = Convert(notification.RemoteLeader ?? new MozartDranolorLeader()),
			RemoteSource = notification.RemoteSource ?? string.Empty,
			Samplerate = notification.Samplerate,
			Source = notification.Source ?? string.Empty,
			SourceInternalId = notification.SourceInternalId ?? string.Empty,
			Tags = notification.Tags ?? [],
			Title = notification.Title ?? string.Empty,
			TotalDuration = notification.TotalDuration,
			TotalDurationSeconds = notification.TotalDurationSeconds ?? default,
			Track = notification.Track,
			TrackCount = notification.TrackCount,
			Uri = notification.Uri ?? string.Empty
		};
	}

	/// <summary>
	/// Any value not listed, including null, maps to null.
	/// </summary>
	static internal Core.Models.Product.Playback.MetadataOutputChannelProcessing? Convert(MozartPlaybackContentMetadataOutputChannelProcessing? outputChannelProcessing)
	{
		if(outputChannelProcessing != null)
		{
			// A non-null value outside the four named members finds no case and falls through to
			// the final null return. Any further device member without a case here is therefore
			// reported as absent rather than raising an error.
			switch (outputChannelProcessing)
			{
				case MozartPlaybackContentMetadataOutputChannelProcessing.TrueImage:
					return Core.Models.Product.Playback.MetadataOutputChannelProcessing.TrueImage;
				case MozartPlaybackContentMetadataOutputChannelProcessing.Direct:
					return Core.Models.Product.Playback.MetadataOutputChannelProcessing.Direct;
				case MozartPlaybackContentMetadataOutputChannelProcessing.Downmix:
					return Core.Models.Product.Playback.MetadataOutputChannelProcessing.Downmix;
				case MozartPlaybackContentMetadataOutputChannelProcessing.DolbyMode:
					return Core.Models.Product.Playback.MetadataOutputChannelProcessing.DolbyMode;
			}
		}

		return null;
	}

	/// <summary>
	/// This returns null for a null argument. When it is called from the metadata conversion,
	/// though, the argument is never null, because a missing leader has already been replaced by an
	/// empty one.
	/// </summary>
	static internal Core.Models.Product.Playback.DranolorLeader Convert(MozartDranolorLeader remoteLeader)
	{
		if(remoteLeader == null) 
			return null;

		return new Core.Models.Product.Playback.DranolorLeader()
		{
			FriendlyName = remoteLeader?.FriendlyName,
			Jid = remoteLeader?.Jid
		};
	}

	/// <summary>
	/// Only the two Dolby modes are mapped; anything else, including null, gives null.
	/// </summary>
	static internal Core.Models.Product.Playback.MetadataInputChannelProcessing? Convert(MozartPlaybackContentMetadataInputChannelProcessing? inputChannelProcessing)
	{
		if(inputChannelProcessing != null)
		{
			switch (inputChannelProcessing)
			{
				case MozartPlaybackContentMetadataInputChannelProcessing.DolbySurround:
					return Core.Models.Product.Playback.MetadataInputChannelProcessing.DolbySurround;
				case MozartPlaybackContentMetadataInputChannelProcessing.DolbyAtmos:
					return Core.Models.Product.Playback.MetadataInputChannelProcessing.DolbyAtmos;
			}
		}

		return null;
	}

	/// <summary>
	/// Values without their own case fall through to Unknown rather than throwing.
	/// </summary>
	static internal Core.Models.Product.Playback.PlaybackContentMetadataEncoding Convert(MozartPlaybackContentMetadataEncoding encoding)
	{
		// Unlike the rendering-state mapping, an unmatched encoding is not reported through the
		// debug helper. A device encoding without a case here therefore shows up only as Unknown.
		switch (encoding)
		{
			case MozartPlaybackContentMetadataEncoding.Pcm:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Pcm;
			case MozartPlaybackContentMetadataEncoding.Wav:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Wav;
			case MozartPlaybackContentMetadataEncoding.Mp3:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Mp3;
			case MozartPlaybackContentMetadataEncoding.Oggvorbis:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Oggvorbis;
			case MozartPlaybackContentMetadataEncoding.Aac:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Aac;
			case MozartPlaybackContentMetadataEncoding.Flac:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Flac;
			case MozartPlaybackContentMetadataEncoding.Sbc:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Sbc;
			case MozartPlaybackContentMetadataEncoding.Alac:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Alac;
			case MozartPlaybackContentMetadataEncoding.Opus:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Opus;
			case MozartPlaybackContentMetadataEncoding.DolbyDigital:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.DolbyDigital;
			case MozartPlaybackContentMetadataEncoding.DolbyDigitalPlus:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.DolbyDigitalPlus;
			case MozartPlaybackContentMetadataEncoding.DolbyTrueHD:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.DolbyTrueHD;
			case MozartPlaybackContentMetadataEncoding.Unknown:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Unknown;
			default:
				return Core.Models.Product.Playback.PlaybackContentMetadataEncoding.Unknown;
		}
	}

	/// <summary>
	/// Idle and Stopped both count as Ended, and Unknown counts as Error. Unlisted values also give
	/// Error but are reported through the debug helper first.
	/// </summary>
	internal static PlaybackState Convert(this MozartRenderingStateValue state)
	{
		switch (state)
		{
			case MozartRenderingStateValue.Buffering:
				return PlaybackState.Buffering;

			case MozartRenderingStateValue.Started:
				return PlaybackState.Started;

			case MozartRenderingStateValue.Ended:
				return PlaybackState.Ended;

			case MozartRenderingStateValue.Paused:
				return PlaybackState.Paused;

			case MozartRenderingStateValue.Idle:
			case MozartRenderingStateValue.Stopped:
				return PlaybackState.Ended;

			case MozartRenderingStateValue.Error:
			case MozartRenderingStateValue.Unknown:
				return PlaybackState.Error;
				
			default:
				// The helper receives the unmatched state for reporting. Its result is not used,
				// and Error is returned whatever the helper does.
				DebugTask.ShouldNotBeCalledAsync(state, "unmapped enum");
				return PlaybackState.Error;
		}
	}
	/// <summary>
	/// Only these two source names are recognised; matching is case-sensitive, and anything else is
	/// Unknown.
	/// </summary>
	internal static ContentSource Convert(this string source)
	{
		// The same "deezer" string maps to Cloud here but to the Deezer audio source in
		// ConvertSource. "dlna" is recognised only by this mapping.
		switch (source)
		{
			case "deezer":
				return ContentSource.Cloud;
			case "dlna":
				return ContentSource.AVContinuousAudioDeviceSimpleControlProfile;
			default:
				return ContentSource.Unknown;
		}
	}
	/// <summary>
	/// Narrower than the overload above: Ended and Idle are not matched here and therefore map to
	/// Error.
	/// </summary>
	internal static PlaybackState Convert(this MozartRenderingState renderingState)
	{
		// Error and Unknown also reach the default here, so they still give Error, matching the
		// raw-value overload. Only Ended and Idle produce different results between the two.
		switch (renderingState.Value)
		{
			case MozartRenderingStateValue.Started:
				return PlaybackState.Started;
			case MozartRenderingStateValue.Paused:
				return PlaybackState.Paused;
			case MozartRenderingStateValue.Stopped:
				return PlaybackState.Ended;
			case MozartRenderingStateValue.Buffering:
				return PlaybackState.Buffering;
			default:
				return PlaybackState.Error;
		}
	}

	/// <summary>
	/// Device source names are case-sensitive; an unrecognised or differently cased name gives
	/// Undefined.
	/// </summary>
	internal static AppAudioSources ConvertSource(this string value)
	{
		// Several device names differ from the app's member names: "lineIn" gives AnalogIn,
		// "netRadio" gives Tunein and "tidalConnect" gives Tidal. Each call builds a new
		// AppAudioSources with only AudioSource set.
		switch (value)
		{
			case "airPlay":
				return new AppAudioSources { AudioSource = AppAudioSource.AirPlay };
			case "bluetooth":
				return new AppAudioSources { AudioSource = AppAudioSource.Bluetooth };
			case "chromeCast":
				return new AppAudioSources { AudioSource = AppAudioSource.ChromeCast };
			case "deezer":
				return new AppAudioSources { AudioSource = AppAudioSource.Deezer };
			case "lineIn":
				return new AppAudioSources { AudioSource = AppAudioSource.AnalogIn };
			case "spdif":
				return new AppAudioSources { AudioSource = AppAudioSource.Spdif };
			case "spotify":
				return new AppAudioSources { AudioSource = AppAudioSource.Spotify };
			case "netRadio":
				return new AppAudioSources { AudioSource = AppAudioSource.Tunein };
			case "tidalConnect":
				return new AppAudioSources { AudioSource = AppAudioSource.Tidal };
			default:
				return new AppAudioSources { AudioSource = AppAudioSource.Undefined };
		}
	}
}
