/*
 * Exposes the product's voice assistant status and locale to the app as lazy result blocks,
 * forwards status and locale writes to the product, and re-raises its change event. The product is
 * looked up again on every access by casting the base class's portable product, and each member
 * checks that lookup before it touches the product. OnLoad attaches the handler and CleanUp
 * removes that same handler. InitAsync awaits the current data once and pushes it through the
 * handler, so subscribers get a value without waiting for the first change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Syrotec;
using OneApp.Syrotec.Api;
using OneApp.Core.Api;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Enums.Connection;
using OneApp.SharedPortableAudio.Enums.Managers.VoiceAssistant;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Api;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using OneApp.SharedPortableAudio.Helpers;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Managers.VoiceAssistant;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Syrotec.Managers
{
    /// <summary>
    /// Bridges the product's voice assistant state and locale to the app; every member tolerates a
    /// missing or non-Syrotec product.
    /// </summary>
    public class BaldwinAudioVoiceAssistantManager : PortableAudioProductManagerBase, IPortableAudioVoiceAssistantManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BaldwinAudioVoiceAssistantManager));
        
        public BaldwinAudioVoiceAssistantManager()
        {
        }
        
        public event EventHandler<VoiceAssistantData>? VoiceAssistantDataChanged;
        
        /// <summary>
        /// With no product, a fresh empty block is built on each read instead of returning the
        /// product's VoiceAssistantInfo block.
        /// </summary>
        public LazyResultBlock<VoiceAssistantData> VoiceAssistantData => Product is null ? new LazyResultBlock<VoiceAssistantData>() : Product.VoiceAssistantInfo;

        /// <summary>
        /// Evaluated on each access, so it follows whatever product the base class holds now; null
        /// when that product is not a SyrotecPortableAudioProduct.
        /// </summary>
        private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

        public async Task SetVoiceAssistantStateAsync(VoiceAssistantStatusEnum statusEnum)
        {
            // Check if the state is already what we want to set it to
            if (VoiceAssistantData.Result.Value?.VoiceAssistantStatus == statusEnum)
            {
                return;
            }
            
            if (Product is not null)
            {
                try
                {
                    // The enum is converted with VoiceAssistantData.FromBaldwin before writing.
                    // Failures are logged and swallowed, so the task completes either way, and
                    // callers learn the outcome only from the change event or a fresh read.
                    await Product.WriteVoiceAssistantStatusAsync(OneApp.Core.Models.VoiceAssistant.VoiceAssistantData.FromBaldwin(statusEnum));
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Something went wrong when trying to set VoiceAssistant State");
                }
            }
        }

        public LazyResultBlock<List<VoiceAssistantLocale>> GetSupportedVoiceAssistantLocales()
            => LazyResultBlock<List<VoiceAssistantLocale>>.FromTaskWithNullHandling(Product?.VoiceAssistantSupportedLocales.ValueTask, locales =>
            {
                if (locales is null)
                {
                    return null;
                }

                var localesList = locales.AvailableLanguages;

                if (localesList is null)
                {
                    return null;
                }

                return localesList
                    .Select(l => new VoiceAssistantLocale(l))
                    .ToList();
            });

        public LazyResultBlock<VoiceAssistantLocale> GetCurrentVoiceAssistantLocale()
            => LazyResultBlock<VoiceAssistantLocale>.FromTaskWithNullHandling(Product?.VoiceAssistantLocale.ValueTask, locale => new VoiceAssistantLocale(locale?.SelectedLanguage));
        
        public Task<BleApiResponse> SetCurrentVoiceAssistantLocaleAsync(VoiceAssistantLocale locale)
        {
            // Without a product or a locale string, nothing is written and a default
            // BleApiResponse is returned instead.
            if (Product is not null && locale?.Locale is not null)
            {
                return Product.WriteVoiceAssistantLocaleAsync(locale.Locale);
            }

            return Task.FromResult(new BleApiResponse());
        }

        protected override void OnLoad()
        {
            if (Product is not null)
            {
                Product.VoiceAssistantDataChanged += OnVoiceAssistantDataChanged;
            }
        }

        protected override void CleanUp()
        {
            if (Product is not null)
            {
                Product.VoiceAssistantDataChanged -= OnVoiceAssistantDataChanged;   
            }
        }

        protected override async Task InitAsync()
        {
            if (Product is not null)
            {
                // Raised with this manager as the sender, whereas live updates pass on the
                // product's sender.
                OnVoiceAssistantDataChanged(this, (await VoiceAssistantData.ValueTask).Value);
            }
        }

        private void OnVoiceAssistantDataChanged(object? sender, VoiceAssistantData data) => VoiceAssistantDataChanged?.Invoke(sender, data);
    }
}
