/*
 * Reads and writes the product's audio indicators through its VoicePromptApi, gated by a
 * capability check. IsSupported looks up the product type for the current portable product. It
 * then asks that type's capabilities whether the stored software version supports voice prompts.
 * An unknown type or missing capabilities count as unsupported. When unsupported, or when the API
 * is absent, reads return an empty list and writes return false without contacting the product.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Api.VoicePrompt;
using OneApp.Core.Api;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.SharedPortableAudio.Factories;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers
{
    public class BaldwinVoicePromptManager : PortableAudioProductManagerBase, IProductVoicePromptsManager
    {
        /// <summary>
        /// Gives the software version used by the support check.
        /// </summary>
        private readonly ProductInfo _productInfo;

        public BaldwinVoicePromptManager(ProductInfo productInfo)
        {
            _productInfo = productInfo;
        }
        
        /// <summary>
        /// Recomputed on each access, so a new product or version is picked up without
        /// reinitializing.
        /// </summary>
        public bool IsSupported => PortableAudioProductTypeFactory.GetByFoundProduct(PortableProduct)?.
                                       Capabilities.PortableAudioCapabilities?.SupportsAmountOfVoicePrompt(_productInfo.ProductSoftwareVersion()) ?? false;

        private SyrotecPortableAudioProduct? BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;
        
        public async Task<List<AudioIndicatorModel>> GetAudioIndicatorsAsync()
        {
            if (IsSupported)
            {
                VoicePromptApi? api = BaldwinProduct?.VoicePromptApi;
                if (api is not null)
                {
                    return await api.GetAllAudioIndicatorsAsync();
                }
            }
            // Both the unsupported case and a missing API end here, so an empty list does not tell
            // the caller why no indicators came back.
            return new List<AudioIndicatorModel>();
        }
        
        public async Task<bool> SetAudioIndicatorsAsync(List<AudioIndicatorModel> audioIndicators)
        {
            if (IsSupported)
            {
                VoicePromptApi? api = BaldwinProduct?.VoicePromptApi;
                if (api is not null)
                {
                    return await api.SetAudioIndicatorsAsync(audioIndicators);
                }
            }
            return false;
        }

        protected override Task InitAsync()
        {
            return Task.FromResult(true);
        }
    }
}
