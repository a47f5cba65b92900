/*
 * Contract for voice assistant control. Status data loads lazily and changes arrive by event, and
 * the locales are fetched as lazy blocks. A locale change returns a BleApiResponse, while the
 * state setter returns nothing.
 */
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.SharedPortableAudio.Interfaces.Managers;

public interface IPortableAudioVoiceAssistantManager : IDisposable
{
    event EventHandler<VoiceAssistantData> VoiceAssistantDataChanged;

    LazyResultBlock<VoiceAssistantData> VoiceAssistantData { get; }

    Task SetVoiceAssistantStateAsync(VoiceAssistantStatusEnum statusEnum);

    LazyResultBlock<List<VoiceAssistantLocale>> GetSupportedVoiceAssistantLocales();

    LazyResultBlock<VoiceAssistantLocale> GetCurrentVoiceAssistantLocale();

    Task<BleApiResponse> SetCurrentVoiceAssistantLocaleAsync(VoiceAssistantLocale locale);
}
