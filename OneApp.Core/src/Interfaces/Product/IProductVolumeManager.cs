/*
 * Controls product volume. It publishes changes through an observable and a lazy result, and holds
 * the current, maximum and minimum values as plain ints. The setters and single-step adjusters
 * return void, so their work is not awaited. Continuous up and down run between a Start call and
 * its matching Stop. It also covers sensitivity, volume settings and line-in settings, and is
 * IDisposable so the owner releases it.
 */
using OneApp.Core.Enums.ProductControl.SoundControl;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductVolumeManager : IDisposable
    {
        IObservable<VolumeData> VolumeObservable { get; }

        LazyResultBlock<int> Volume { get; }

        int CurrentVolume { get; }

        int CurrentMaxVolume { get; }

        int CurrentMinVolume { get; }

        Task<int?> GetPlayerVolumeAsync();

        Task<VolumeSettings> GetVolumeSettingsAsync();

        Task<SpeakerSensitivity> GetSpeakerSensitivityAsync();

        Task<bool> UpdateSpeakerSensitivityAsync(SpeakerSensitivityOption option);

        Task<bool> UpdateVolumeSettingsAsync(VolumeSettings volumeSettings);

        /// <summary>
        /// Each adjustment records its VolumeAdjustmentOrigin.
        /// </summary>
        void SetPlayerVolume(int desiredVolume, VolumeAdjustmentOrigin adjustmentOrigin);

        void SetPlayerVolumeMuted(bool muteVolume, VolumeAdjustmentOrigin adjustmentOrigin);

        void AdjustPlayerVolumeDown(VolumeAdjustmentOrigin adjustmentOrigin);

        void AdjustPlayerVolumeUp(VolumeAdjustmentOrigin adjustmentOrigin);

        /// <summary>
        /// The timeout is given in milliseconds.
        /// </summary>
        Task StartContinuousVolumeUpAsync(int timeoutMilliseconds);

        Task StopContinuousVolumeUpAsync();

        Task StartContinuousVolumeDownAsync(int timeoutMilliseconds);

        Task StopContinuousVolumeDownAsync();

        void SendLegacyVolumeUp();

        void SendLegacyVolumeDown();

        Task<LineInSettings> GetLineInSettingsAsync();

        Task SetLineInSettingsAsync(LineInSettings lineInSensitivity);

        /// <summary>
        /// Returns an int for a requested volume synchronously, without contacting the product.
        /// </summary>
        int EnsuredValidVolume(int volume);
    }
}
