/*
 * Reads and writes a Play product's audio prompt indicators through one device property, guarded
 * by a capability flag and by the product being a Play product. A read turns the device's list of
 * event values into indicator models keyed by list index, and a write sends the given indicators
 * one by one. Initialization has nothing to load.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Logging;
using OneApp.Play.Api.EventsPrompt;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Play.Api.Prompts;

public class PlayAudioPromptsManager : PortableAudioProductManagerBase, IProductVoicePromptsManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PlayAudioPromptsManager");
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;

    public PlayAudioPromptsManager(ProductInfo productInfo, ProductType productType)
    {
        _productInfo = productInfo;
        _productType = productType;
    }

    /// <summary>
    /// When this capability flag is false, the get returns an empty list and the set returns false
    /// without touching the device.
    /// </summary>
    public bool IsSupported => _productType.Capabilities.PortableAudioCapabilities.SupportsPlayPromptsConfiguration;
    /// <summary>
    /// Null when the base manager's product is not a Play product, which sends both methods down
    /// their fallback paths.
    /// </summary>
    private PlayPortableAudioProduct? PlayProduct => PortableProduct as PlayPortableAudioProduct;

    public async Task<List<AudioIndicatorModel>> GetAudioIndicatorsAsync()
    {
        if (IsSupported && PlayProduct is not null && PlayProduct.AudioPromptsProperty is not null)
        {
            var resultBlock = await PlayProduct.AudioPromptsProperty.ReadValueAsync(CancellationToken.None);

            // The first await only yields the result block; awaiting its ValueTask gives the
            // actual read outcome.
            var propertyBlock = await resultBlock.ValueTask;
            // A failed read falls through to the same empty list as an unsupported product, so
            // callers cannot tell the two apart.
            if (propertyBlock.IsSuccess)
            {
                var propertyValues = propertyBlock.Value;

                var result = new List<AudioIndicatorModel>();

                // The position in the list is used as the indicator identity, so the order of
                // values from the device matters.
                for (var i = 0; i < propertyValues.EventsValues.Count; i++)
                {
                    // The loop index becomes the indicator, so the value at index 2 is paired with
                    // the indicator the helper makes from byte 2.
                    result.Add(new AudioIndicatorModel(PlayAudioPromptsHelper.ConvertByteToAudioIndicator((byte)i), propertyValues.EventsValues[i]));
                }

                return result;
            }
        }

        return [];
    }

    public async Task<bool> SetAudioIndicatorsAsync(List<AudioIndicatorModel> audioIndicators)
    {
        if (IsSupported && PlayProduct is not null && PlayProduct.AudioPromptsProperty is not null)
        {
            // Indicators are written one at a time and the loop stops at the first failure, so
            // earlier writes stay applied.
            foreach (var audio in audioIndicators)
            {
                var success = await PlayProduct.AudioPromptsProperty.WriteAsync(audio, CancellationToken.None, false);
                if (!success)
                {
                    _logger.Error("Write AudioIndicator failed");
                    return false;
                }
            }

            return true;
        }

        // Also returns false when prompts are unsupported or the property is missing.
        return false;
    }

    /// <summary>
    /// Completes at once; indicators are read only on request.
    /// </summary>
    protected override Task InitAsync() => Task.FromResult(true);
}
