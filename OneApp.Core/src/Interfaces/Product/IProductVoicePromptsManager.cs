/*
 * Reads and writes a list of audio indicator models; IsSupported gates their use.
 */
using OneApp.Core.Models.Product.VoicePrompt;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductVoicePromptsManager
    {
        bool IsSupported { get; }

        Task<List<AudioIndicatorModel>> GetAudioIndicatorsAsync();

        Task<bool> SetAudioIndicatorsAsync(List<AudioIndicatorModel> audioIndicators);
    }
}
