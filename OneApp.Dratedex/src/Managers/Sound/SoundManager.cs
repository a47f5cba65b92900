/*
 * Builds a sound setup helper for a product, each helper wired to one resource or API under the
 * product's BNR zone sound group. Every Get method resolves the product's BnrProtocolApi again and
 * constructs a new helper, so nothing is cached between calls.
 */
using OneApp.Dratedex.Api.Core.BodyConverters;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Managers.Sound.SoundSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Api;

namespace OneApp.Dratedex.Managers.Sound;

public class SoundManager : ISoundManager
{
    public IDigitalPowerlinkSetup GetDigitalPowerlinkSetup(IProduct product)
    {
        return new DigitalPowerlinkSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SpeakerDigitalPowerlinkSetupResource);
    }
    public ISoundWallSetup GetSoundWallSetup(IProduct product)
    {
        // Only the sound-wall helper also receives the product's ProductInfo, which it uses in its
        // log messages.
        return new SoundWallSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SoundWallSetupApi, product.ProductInfo);
    }
    public ISoundModeSetup GetSoundModeSetup(IProduct product)
    {
        return new SoundModeSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SoundModeResource);
    }
    public ISoundDspFilterSetup GetSoundDspFilterSetup(IProduct product)
    {
        return new SoundDspFilterSetup(GetBnrProduct(product).ZoneApi.SoundGroup.DspFilterResource);
    }
    public ISoundSpeakerEnableSetup GetSoundSpeakerEnableSetup(IProduct product)
    {
        return new SoundSpeakerEnableSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SpeakerEnableResource);
    }
    public IDratedexSoundSpeakerGroupManager GetSoundSpeakerGroupSetup(IProduct product)
    {
        return new SoundSpeakerGroupSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SpeakerGroupResource);
    }
    public ISoundExploreSetup GetSoundExploreSetup(IProduct product)
    {
        return new SoundExploreSetup(GetBnrProduct(product).ZoneApi.SoundGroup.SoundExploreResource);
    }

    /// <summary>
    /// Yields null when the product does not implement IBnrCapableProduct; otherwise it returns
    /// that product's BnrProtocolApi.
    /// </summary>
    private BnrProtocolApi? GetBnrProduct(IProduct product) => (product as IBnrCapableProduct)?.BnrProtocolApi;
}
