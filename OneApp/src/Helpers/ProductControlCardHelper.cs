/*
 * Creates the view model for a product control card type and keeps per-product "don't show" flags
 * for cards in preference storage. AddCardData and RemoveAllCardData both build their keys through
 * GetCardPreferenceKey, so a flag saved for a serial number and view-model type is found and
 * deleted under the same key.
 */
using OneApp.ViewModels.ProductControl.Cards.Base;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Cards;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Helpers
{
    public static class ProductControlCardHelper
    {
        /// <summary>
        /// This field is public and writable. Changing it changes every key, so flags saved under
        /// the old prefix are no longer found or removed.
        /// </summary>
        public static string ProductStoragePrefix = "ProductCard";

        public static ProductControlCardBaseViewModel GetCardViewModel(this ProductControlCardTypes type, IProduct product)
        {
            return type switch
            {
                ProductControlCardTypes.ConnectedSpeakers => new ProductControlCardConnectedSpeakersViewModel(product),
                ProductControlCardTypes.SHAPE => new ProductControlCardShapeSetupViewModel(product),
                ProductControlCardTypes.USB => new ProductControlCardUSBSetupViewModel(product),
                _ => throw new NotImplementedException("Card is not implemented in ProductControlCardHelper!"),
            };
        }

        public static string GetCardPreferenceKey(string serialNumber, Type viewModelType)
        {
            // The key is a plain concatenation: prefix, serial S1 and
            // ProductControlCardUSBSetupViewModel give
            // ProductCardS1ProductControlCardUSBSetupViewModel.
            return ProductStoragePrefix + serialNumber + viewModelType.Name;
        }

        public static void RemoveAllCardData(this IProduct product, IStorageService storageService)
        {
            var serialNumber = product.ProductInfo.Serial;

            // This list must hold the same view-model types that GetCardViewModel creates, or
            // flags saved for a left-out type stay in storage.
            var types = new List<Type>
            {
                typeof(ProductControlCardConnectedSpeakersViewModel),
                typeof(ProductControlCardShapeSetupViewModel),
                typeof(ProductControlCardUSBSetupViewModel)
            };
            foreach (var type in types)
            {
                storageService.DeletePreference(GetCardPreferenceKey(serialNumber, type));
            }
        }

        public static void AddCardData(string serialNumber, Type viewModelType, IStorageService storageService)
        {
            var userProductKey = GetCardPreferenceKey(serialNumber, viewModelType);

            storageService.SavePreference(userProductKey, "DontShowCard");
        }
    }

}
