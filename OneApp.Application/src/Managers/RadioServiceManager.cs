/*
 * Keeps the user's chosen radio service as a repository setting and switches connected products
 * between the NET and TUNEIN remote sources. String entry points parse the name into SourceType
 * and forward to the typed overloads. The fleet-wide change walks each connected product that has
 * the RalvinexRadio feature and toggles its sources, then stores the choice under the
 * "radioservice" key. Failures inside a product switch are logged and reported as false rather
 * than thrown.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Managers;
using OneApp.Logging;
using OneApp.Cloud;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Feature;
using System.Linq;
using System.Threading.Tasks;
using System;

namespace OneApp.Application.Managers
{
    public class RadioServiceManager : IRadioServiceManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("RadioServiceManager");
        /// <summary>
        /// Repository key shared by the read and the save, so both must use the same name for the
        /// stored choice.
        /// </summary>
        private const string Key = "radioservice";
        private IProductList _productList;
        private IRepository _repository;

        public RadioServiceManager(IProductList productList, IRepository repository)
        {
            _productList = productList;
            _repository = repository;
        }

        public async Task<string> GetRadioServiceAsync()
        {
            // A missing setting falls back to Ralvinex Radio, so callers never get null from here.
            var setting = await _repository.GetSettingAsync<RadioServiceInfo>(Key);
            if (setting == null)
                return "RalvinexRadio";

            return setting.RadioServiceType;
        }

        public async Task<bool> SaveRadioServiceAsync(string radioService)
        {
            // The string is stored without validation; the typed ChangeRadioServiceAsync passes
            // the enum name, such as "NET".
            var setting = new RadioServiceInfo { RadioServiceType = radioService };
            return await _repository.SaveSettingAsync(Key, setting);
        }

        public Task<bool> ChangeRadioServiceAsync(string radioService)
        {
            // Enum.TryParse here is case-sensitive and also accepts numeric strings, so "NET"
            // parses but "net" returns false without touching any product.
            var isParseTypeSucceded = Enum.TryParse(radioService, out SourceType sourceType);
            if (isParseTypeSucceded)
                return ChangeRadioServiceAsync(sourceType);

            return Task.FromResult(false);
        }

        public async Task<bool> ChangeRadioServiceForProductAsync(IProduct product, string radioService)
        {
            var isParseTypeSucceded = Enum.TryParse(radioService, out SourceType sourceType);
            if (isParseTypeSucceded)
                return await ChangeRadioServiceForProductAsync(product, sourceType);

            return false;
        }

        public async Task<bool> ChangeRadioServiceForProductAsync(IProduct product, SourceType radioService)
        {
            bool changed = false;
            try
            {
                var sources = await product.Sources.GetAllRemoteSourcesAsync(true);

                if (sources?.Any() == true)
                {
                    var ralvinexRadio = sources.FirstOrDefault(x => x.SourceType == SourceType.NET);
                    var tuneInRadio = sources.FirstOrDefault(x => x.SourceType == SourceType.TUNEIN);
                    var ralvinexRadioId = ralvinexRadio?.Id;
                    var tuneInRadioId = tuneInRadio?.Id;
                    // Both sources must exist and have ids; a product offering only one of them is
                    // left untouched and reports false.
                    if (!string.IsNullOrEmpty(ralvinexRadioId) && !string.IsNullOrEmpty(tuneInRadioId))
                    {
                        // Acts only when the requested source is currently disabled; if it is
                        // already active, no source call is made and the result stays false.
                        if (radioService == SourceType.NET && ralvinexRadio is not null && ralvinexRadio.IsEnabled == false)
                        {
                            // The other source is disabled only after the enable succeeds, so a
                            // failed enable leaves the current service in place; changed is true
                            // only when both calls succeed.
                            if (await product.Sources.EnableSourceAsync(ralvinexRadioId))
                                changed = await product.Sources.DisableSourceAsync(tuneInRadioId);

                            _logger.Info($"{product.FriendlyName} has changed to Ralvinex Radio {changed}");
                        }
                        else if (radioService == SourceType.TUNEIN && tuneInRadio is not null && tuneInRadio.IsEnabled == false)
                        {
                            if (await product.Sources.EnableSourceAsync(tuneInRadioId))
                                changed = await product.Sources.DisableSourceAsync(ralvinexRadioId);

                            _logger.Info($"{product.FriendlyName} has changed to TuneIn Radio {changed}");
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception, including those from the source calls, is swallowed, and changed
                // keeps whatever value it had reached, normally false.
                _logger.Debug(() => $"we have an exception {exc}");
            }
            return changed;
        }

        public async Task<bool> ChangeRadioServiceAsync(SourceType radioService)
        {
            var changed = false;
            // Products must both support the feature and be connected; disconnected products are
            // skipped.
            foreach (var product in _productList.Products.Where(x => ProductFeatures.RalvinexRadio.IsEnabled(x.ProductInfo, x.ProductType) && x.IsConnected))
                changed = await ChangeRadioServiceForProductAsync(product, radioService);

            // The choice is saved even when no product changed, so GetRadioServiceAsync reports
            // the requested service rather than device state.
            await SaveRadioServiceAsync(radioService.ToString());
            return changed;
        }
    }
}
