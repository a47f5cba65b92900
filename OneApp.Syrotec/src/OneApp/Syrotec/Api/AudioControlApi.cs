/*
 * Keeps a cached view of a headset's audio state (primary source, playback status and secondary
 * source) and keeps it in step with the device over BLE. Reads go out as request/response messages
 * through the control characteristic, and the lazy AudioControl property runs GetAudioControlAsync
 * as its fetch. A write sends a playback command and then updates the cache from the command
 * itself rather than reading it back. Incoming indications patch either the status or the sources.
 * Each update made here replaces _audioControlTask with a completed task and raises
 * AudioControlChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Audio;
using OneApp.Logging;

namespace OneApp.Syrotec.Api
{
    internal class AudioControlApi : BaldwinApi
    {
        private readonly ILogger _logger;
        private readonly BaldwinControlCharacteristic _controlCharacteristic;
        /// <summary>
        /// Shared cache of the audio state, used by the lazy property, the indication handler and
        /// the write path; every update in this class swaps in a completed Task.FromResult value.
        /// </summary>
        private Task<AudioControl> _audioControlTask;

        internal AudioControlApi(BaldwinControlCharacteristic controlCharacteristic,
            ITinyMessengerHub tinyMessengerHub,
            Func<bool> isBleConnectedFunc,
            string ownerName = null)
            : base(tinyMessengerHub, isBleConnectedFunc)
        {
            // The owner name goes into the logger name so several instances can be told apart in
            // the logs.
            _logger = LoggerFactory.CreateLogger($"{nameof(AudioControlApi)}[owner={ownerName}]");
            _controlCharacteristic = controlCharacteristic;
        }

        public event EventHandler<AudioControl> AudioControlChanged;

        /// <summary>
        /// Passes the cache field by reference, along with the fetch delegate and the change event,
        /// to the base helper on every access.
        /// </summary>
        public LazyResultBlock<AudioControl> AudioControl => CreateAndAssignLazyResultBlock(
            ref _audioControlTask,
            () => GetAudioControlAsync(),
            AudioControlChanged);

        public Task WriteAudioControlAsync(PlaybackCommand playbackCommand, CancellationToken token = default)
        {
            // The first delegate sends the command to the device, and the second updates the cache
            // from the same command.
            return this.PerformWriteSafelyAsync(() => SetAudioControlAsync(playbackCommand, _controlCharacteristic, token), () => SendAudioControlChanged(playbackCommand), true, true);
        }

        /// <summary>
        /// Only playback-status and audio-source indications are claimed; any other message returns
        /// false here.
        /// </summary>
        protected internal override bool CanHandleIndication(baldwinToHostMsg message)
        {
            return message.audioPlaybackStatusInd != null ||
                   message.audioSourceInd != null;
        }

        protected override async Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage,
            DateTime? receivedTime = null)
        {
            // The two blocks are independent, so a message that carries both indications runs
            // both, one after the other.
            if (notificationMessage.audioPlaybackStatusInd != null)
            {
                var status = notificationMessage.audioPlaybackStatusInd.audioPlaybackStatus;
                var audioControl = await this.AudioControl.GetValueAsync();
                if (audioControl != null)
                {
                    // Keeps both sources from the cached value and replaces only the status; for
                    // example, a cached (BT, Paused, None) with an incoming Playing becomes (BT,
                    // Playing, None).
                    var updatedAudioControl = new AudioControl(audioControl.AudioSource, Convert(status),
                        audioControl.SecondaryAudioSource);
                    this._audioControlTask = Task.FromResult(updatedAudioControl);
                    AudioControlChanged?.Invoke(this, updatedAudioControl);
                }
            }

            // Unlike the status block, this re-queries the device instead of reading the cache,
            // and keeps only the fetched playback status. Both sources come from the indication.
            if (notificationMessage.audioSourceInd != null)
            {
                var audioSource = notificationMessage.audioSourceInd.audioSource;
                var secondaryAudioSource = notificationMessage.audioSourceInd.audioSourcesecondary;
                // When disconnected or when the fetch fails, this returns a default AudioControl
                // rather than null, so the block still runs with that default's status.
                var existingAudioControl = await GetAudioControlAsync();
                if (existingAudioControl != null)
                {
                    var updatedAudioControl = new AudioControl(Convert(audioSource), existingAudioControl.PlaybackStatus,
                        Convert(secondaryAudioSource));
                    this._audioControlTask = Task.FromResult(updatedAudioControl);
                    AudioControlChanged?.Invoke(this, updatedAudioControl);
                }
            }
        }


        /// <summary>
        /// async void makes this fire-and-forget, so every exception is caught and logged inside
        /// it; nothing is returned to the caller.
        /// </summary>
        private async void SendAudioControlChanged(PlaybackCommand command)
        {
            if (IsBleConnected)
            {
                try
                {
                    AudioSource source;
                    AudioSource sourceSecondary;
                    // The secondary source is only read when a primary one is cached. If either
                    // value is missing, both are fetched from the device instead.
                    var cachedSource = this.AudioControl.Result?.Value?.AudioSource;
                    var cachedSourceSecondary = cachedSource.HasValue
                        ? this.AudioControl.Result?.Value?.SecondaryAudioSource
                        : null;
                    if (cachedSource.HasValue && cachedSourceSecondary.HasValue)
                    {
                        source = cachedSource.Value;
                        sourceSecondary = cachedSourceSecondary.Value;
                    }
                    else
                    {
                        // IsSuccess is not checked here. If Data is null, both conversions receive
                        // null, log, and map to None.
                        var audioSourceResponse = await this.GetAudioSourceAsync(this._controlCharacteristic);
                        source = Convert(audioSourceResponse.Data?.audioSource);
                        sourceSecondary = Convert(audioSourceResponse.Data?.audioSourcesecondary);
                    }

                    AudioControl updatedAudioControl = null;

                    // The new status is inferred from the command, not read back: Play, NextTrack
                    // and PrevTrack give Playing, and Pause gives Paused. Any other command leaves
                    // updatedAudioControl null, so the cache and event are untouched.
                    switch (command)
                    {
                        case PlaybackCommand.Play:
                        case PlaybackCommand.NextTrack:
                        case PlaybackCommand.PrevTrack:
                            updatedAudioControl = new AudioControl(source, PlaybackStatus.Playing, sourceSecondary);

                            break;
                        case PlaybackCommand.Pause:
                            updatedAudioControl = new AudioControl(source, PlaybackStatus.Paused, sourceSecondary);

                            break;
                    }

                    if (updatedAudioControl != null)
                    {
                        this._audioControlTask = Task.FromResult(updatedAudioControl);
                        AudioControlChanged?.Invoke(this, updatedAudioControl);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Failed sending audio playbackcommand");
                }
            }
        }

        /// <summary>
        /// Starts the status and source requests together and waits for both; reading Result
        /// afterwards cannot block because both tasks have finished. A value is built only when
        /// both report IsSuccess. Failure, an exception or a lost connection all return a default
        /// AudioControl, so callers never get null or an exception from here.
        /// </summary>
        private async Task<AudioControl> GetAudioControlAsync(CancellationToken token = default)
        {
            if (IsBleConnected)
            {
                try
                {
                    var audioControlTask = this.GetAudioControlAsync(_controlCharacteristic, token);
                    var audioSourceTask = this.GetAudioSourceAsync(_controlCharacteristic, token);
                    await Task.WhenAll(audioControlTask, audioSourceTask);
                    if (audioControlTask.Result.IsSuccess &&
                        audioSourceTask.Result.IsSuccess)
                    {
                        return Convert(audioControlTask.Result.Data, audioSourceTask.Result.Data);
                    }

                    _logger.Error("Baldwin AudioControl Fetch failed");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Baldwin AudioControl Fetch failed");
                }
            }

            return new AudioControl();
        }

        /// <summary>
        /// Sends an empty playback-status request and selects audioPlaybackStatusGetRsp from the
        /// reply. The request is the same one GetAudioPlaybckStatusAsync sends.
        /// </summary>
        private Task<BaldwinResponse<audioPlaybackStatusGetRspt>> GetAudioControlAsync(
            BaldwinControlCharacteristic controlCharacteristic,
            CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                hostToBaldwinMsg => { hostToBaldwinMsg.audioPlaybackStatusGetReq = new audioPlaybackStatusGetReqt(); },
                baldwinToHostMsg => baldwinToHostMsg.audioPlaybackStatusGetRsp, token: token);
        }

        /// <summary>
        /// The command is translated by Convert(PlaybackCommand), so an unmapped command goes out
        /// as Pause.
        /// </summary>
        private Task<BaldwinResponse<audioPlaybackControlSetRspt>> SetAudioControlAsync(
            PlaybackCommand playbackCommand,
            BaldwinControlCharacteristic controlCharacteristic,
            CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(hostToBaldwinMsg =>
            {
                hostToBaldwinMsg.audioPlaybackControlSetReq = new audioPlaybackControlSetReqt()
                {
                    audioPlaybackControl = Convert(playbackCommand)
                };
            }, baldwinToHostMsg => baldwinToHostMsg.audioPlaybackControlSetRsp, token: token);
        }

        /// <summary>
        /// Sends an empty source request; the reply carries both the primary and the secondary
        /// source.
        /// </summary>
        private Task<BaldwinResponse<audioSourceGetRspt>> GetAudioSourceAsync(
            BaldwinControlCharacteristic controlCharacteristic, CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                hostToBaldwinMsg => { hostToBaldwinMsg.audioSourceGetReq = new audioSourceGetReqt(); },
                baldwinToHostMsg => baldwinToHostMsg.audioSourceGetRsp, token: token);
        }

        private Task<BaldwinResponse<audioPlaybackStatusGetRspt>> GetAudioPlaybckStatusAsync(
            BaldwinControlCharacteristic controlCharacteristic,
            CancellationToken token = default)
        {
            return controlCharacteristic.PerformRequestResponseAsync(
                hostToBaldwinMsg =>
                {
                    hostToBaldwinMsg.audioPlaybackStatusGetReq =
                        new audioPlaybackStatusGetReqt();
                },
                baldwinToHostMsg => baldwinToHostMsg.audioPlaybackStatusGetRsp, token: token);
        }

        /// <summary>
        /// The playback status may be null and then maps to Stopped, but audioSourceStatus and
        /// transparencyLevel are dereferenced, so both must be non-null. Each enum is cast to byte
        /// for the four-argument constructor, with remember fixed at false.
        /// </summary>
        private AudioControl Convert(audioPlaybackStatusGetRspt audioControlStatus,
            audioSourceGetRspt audioSourceStatus, transparencyLevelGetRspt transparencyLevel)
        {
            var source = Convert(audioSourceStatus.audioSource);
            var status = Convert(audioControlStatus?.audioPlaybackStatus);
            var transparencyLevels = this.Convert(transparencyLevel);
            var remember = false;
            return new AudioControl((byte)source, (byte)status, (byte)transparencyLevels, remember);
        }

        /// <summary>
        /// The source and transparency level are taken as given, and only the playback status is
        /// converted; audioControlStatus must be non-null.
        /// </summary>
        private AudioControl Convert(audioPlaybackStatusGetRspt audioControlStatus, AudioSource audioSource,
            AncOrTransparencyLevels existingTransparencyLevel)
        {
            var status = Convert(audioControlStatus.audioPlaybackStatus);
            var remember = false;
            return new AudioControl((byte)audioSource, (byte)status, (byte)existingTransparencyLevel, remember);
        }

        private AudioControl Convert(audioPlaybackStatusGetRspt audioControlStatus,
            audioSourceGetRspt audioSourceStatus)
        {
            // If either response is missing, the caller gets the default AudioControl instead of a
            // partial one.
            if (audioControlStatus == null || audioSourceStatus == null)
            {
                return new AudioControl();
            }
            
            var playbackStatus = Convert(audioControlStatus.audioPlaybackStatus);
            var source = Convert(audioSourceStatus.audioSource);
            // The true flag makes an unmapped value log as secondarySource rather than
            // primarySource.
            var secondarySource = Convert(audioSourceStatus.audioSourcesecondary, true);
            return new AudioControl((byte)source, (byte)playbackStatus, (byte)secondarySource);
        }

        /// <summary>
        /// Maps the four known commands one to one; anything else is logged and sent as Pause.
        /// </summary>
        private audioPlaybackControlt Convert(PlaybackCommand command)
        {
            switch (command)
            {
                case PlaybackCommand.Play:
                    return audioPlaybackControlt.Play;
                case PlaybackCommand.Pause:
                    return audioPlaybackControlt.Pause;
                case PlaybackCommand.NextTrack:
                    return audioPlaybackControlt.nextTrack;
                case PlaybackCommand.PrevTrack:
                    return audioPlaybackControlt.prevTrack;
                default:
                    _logger.Info($"Encountered unmapped playback command '{command}', mapping to pause");
                    return audioPlaybackControlt.Pause;
            }
        }

        /// <summary>
        /// Null and any unlisted value both fall through the switch, are logged and become Stopped;
        /// for example, a null status gives Stopped.
        /// </summary>
        private PlaybackStatus Convert(audioPlaybackStatust? status)
        {

            if (status != null)
            {
                switch (status)
                {
                    case audioPlaybackStatust.Paused:
                        return PlaybackStatus.Paused;
                    case audioPlaybackStatust.Playing:
                        return PlaybackStatus.Playing;
                    case audioPlaybackStatust.Stopped:
                        return PlaybackStatus.Stopped;
                }
            }

            _logger.Info($"Encountered unmapped playback status source '{status}', mapping to Stop");
            return PlaybackStatus.Stopped;
        }

        /// <summary>
        /// NoSource, AudioSourceNa and UnknownSource all map to None, and so do null and any
        /// unlisted value after a log line.
        /// </summary>
        private AudioSource Convert(audioSourcet? source, bool isSecondarySource = false)
        {
            if (source != null)
            {
                switch (source)
                {
                    case audioSourcet.Aux:
                        return AudioSource.Aux;
                    case audioSourcet.BtClassic:
                        return AudioSource.BT;
                    case audioSourcet.NoSource:
                        return AudioSource.None;
                    case audioSourcet.Usb:
                        return AudioSource.USBC;
                    case audioSourcet.AudioSourceNa:
                        return AudioSource.None;
                    case audioSourcet.BtHfp:
                        return AudioSource.BTE;
                    case audioSourcet.Xbox:
                        return AudioSource.XBOX;
                    case audioSourcet.Nxh3670:
                        return AudioSource.NXH;
                    case audioSourcet.UnknownSource:
                        //Default also to 0 (same as NoSource) since it is unknown.
                        _logger.Info($"Encountered unknown audio source returned, mapping to no source");
                        return AudioSource.None;
                }
            }

            var sourceText = isSecondarySource ? "secondarySource" : "primarySource";
            _logger.Info($"Encountered unmapped '{sourceText}' audio source '{source}', mapping to no source");
            //Default to 0 (same as NoSource)
            return AudioSource.None;
        }

        /// <summary>
        /// Switches on the numeric value: 0 gives Low, 1 Medium and 2 High, and anything else is
        /// logged and gives Off. levels must be non-null.
        /// </summary>
        private AncOrTransparencyLevels Convert(transparencyLevelGetRspt levels)
        {
            switch ((int)levels.transparencyLevel)
            {
                case 0:
                    return AncOrTransparencyLevels.Low;
                case 1:
                    return AncOrTransparencyLevels.Medium;
                case 2:
                    return AncOrTransparencyLevels.High;
                default:
                    _logger.Info($"Encountered unmapped transparency level '{levels.transparencyLevel}', mapping to Level0");
                    return AncOrTransparencyLevels.Off;
            }
        }
    }
}
