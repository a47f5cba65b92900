/*
 * Returns the voice prompt language code of a portable product, or an empty string for other
 * products or when no code is set; the result is never null.
 */
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Application.Providers;

public static class ProductDataRetriever
{
    public static string GetVoicePromptLanguageCodeIfAny(IProduct product)
    {
        return product is IPortableProduct portableProduct
            ? portableProduct.GetPortableProduct()?.VoiceLanguageCode ?? string.Empty
            : string.Empty;
    }
}
