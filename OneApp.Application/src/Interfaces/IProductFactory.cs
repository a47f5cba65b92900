/*
 * Creates products from a ProductInfo and disposes them, with separate overloads for general, BLE
 * portable audio and BLE connected audio products.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models;

namespace OneApp.Application.Interfaces;

public interface IProductFactory
{
    /// <summary>
    /// The overload is chosen by the argument's compile-time type, so a product typed as IProduct
    /// comes here even if it also implements a BLE interface.
    /// </summary>
    void DisposeProduct(IProduct product);

    void DisposeProduct(IBlePortableAudioProduct blePortableAudioProduct);

    void DisposeProduct(IBleConnectedAudioProduct parametersBleConnectedAudioProduct);

    IProduct CreateProduct(ProductInfo productInfo, CreateProductContext? createProductContext = null, bool dontCache = false);

    IProduct CreateTempProductForConnectedAudio(ProductInfo productInfo);
}
