/*
 * Stands in for a product volume manager where volume control is unavailable, answering every
 * member with a fixed value and keeping no state, so calls can come in any order. Properties
 * without setters are never assigned and keep their defaults. Most operations pass a fallback
 * result to DebugTask.ShouldNotBeCalledAsync and return what it gives back; the void ones discard
 * that task.
 */
using OneApp.Core.Enums.ProductControl.SoundControl;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableVolumeManager : IProductVolumeManager
    {
        /// <summary>
        /// Has no setter and is never assigned, so callers always read null here.
        /// </summary>
        public IObservable<VolumeData> VolumeObservable { get; }

        /// <summary>
        /// Never set, so it stays 0.
        /// </summary>
        public int CurrentVolume { get; }

        /// <summary>
        /// Never assigned, so it keeps the default of its type.
        /// </summary>
        public LazyResultBlock<int> Volume { get; }

        /// <summary>
        /// Fixed at 90 even though CurrentVolume and CurrentMinVolume stay 0.
        /// </summary>
        public int CurrentMaxVolume => 90;

        public int CurrentMinVolume { get; }

        /// <summary>
        /// Always 0 whatever level is passed, so it never clamps into the 0..90 range.
        /// </summary>
        public int EnsuredValidVolume(int level)
        {
            return 0;
        }

        /// <summary>
        /// Holds no subscriptions or resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns null without flagging the call, unlike the other getters here.
        /// </summary>
        public Task<int?> GetPlayerVolumeAsync()
        {
            return Task.FromResult<int?>(default);
        }

        /// <summary>
        /// The fallback handed over is null, so no settings come back.
        /// </summary>
        public Task<VolumeSettings?> GetVolumeSettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<VolumeSettings?>(default);
        }

        /// <summary>
        /// False is the fallback, meaning the sensitivity was not changed.
        /// </summary>
        public Task<bool> UpdateSpeakerSensitivityAsync(SpeakerSensitivityOption option)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        /// <summary>
        /// False is the fallback, meaning the settings were not applied.
        /// </summary>
        public Task<bool> UpdateVolumeSettingsAsync(VolumeSettings volumeSettings)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public void SetPlayerVolume(int desiredVolume, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            // The returned task is discarded. The origin text is only the default result handed to
            // the flagging helper.
            DebugTask.ShouldNotBeCalledAsync(adjustmentOrigin.ToString());
        }

        /// <summary>
        /// Neither the mute flag nor a volume is stored, so CurrentVolume stays 0.
        /// </summary>
        public void SetPlayerVolumeMuted(bool muteVolume, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            DebugTask.ShouldNotBeCalledAsync(adjustmentOrigin.ToString());
        }

        public void AdjustPlayerVolumeDown(VolumeAdjustmentOrigin adjustmentOrigin)
        {
            DebugTask.ShouldNotBeCalledAsync(adjustmentOrigin.ToString());
        }

        public void AdjustPlayerVolumeUp(VolumeAdjustmentOrigin adjustmentOrigin)
        {
            DebugTask.ShouldNotBeCalledAsync(adjustmentOrigin.ToString());
        }

        /// <summary>
        /// The timeout is ignored, and no repeat is ever started.
        /// </summary>
        public Task StartContinuousVolumeUpAsync(int timeoutMilliseconds)
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public Task StopContinuousVolumeUpAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public Task StartContinuousVolumeDownAsync(int timeoutMilliseconds)
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public Task StopContinuousVolumeDownAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        /// <summary>
        /// The returned task is discarded, as in the other void methods, so the caller cannot
        /// observe it.
        /// </summary>
        public void SendLegacyVolumeUp()
        {
            DebugTask.ShouldNotBeCalledAsync();
        }

        public void SendLegacyVolumeDown()
        {
            DebugTask.ShouldNotBeCalledAsync();
        }

        /// <summary>
        /// Null is the fallback, so no sensitivity is reported.
        /// </summary>
        public Task<SpeakerSensitivity?> GetSpeakerSensitivityAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<SpeakerSensitivity?>(default);
        }

        /// <summary>
        /// The flagged call still hands back settings at maximum line-in sensitivity rather than
        /// null.
        /// </summary>
        public Task<LineInSettings?> GetLineInSettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<LineInSettings?>(new LineInSettings()
            {
                LineinSensitivity = LineInSensitivity.High
            });
        }

        /// <summary>
        /// The settings passed in are not kept, so GetLineInSettingsAsync still reports High
        /// afterwards.
        /// </summary>
        public Task SetLineInSettingsAsync(LineInSettings lineInSettings)
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }
    }
}
