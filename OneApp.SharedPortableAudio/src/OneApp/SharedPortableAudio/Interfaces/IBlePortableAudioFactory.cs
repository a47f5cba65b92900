/*
 * Contract that wraps an IBleProduct as either a portable audio product or a case product.
 */
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;

namespace OneApp.SharedPortableAudio.Interfaces;

public interface IBlePortableAudioFactory
{
    IBlePortableAudioProduct Create(IBleProduct portAudioBle);

    IRalvinexCaseBleProduct CreateCase(IBleProduct product);
}
