using OneApp.Core.Interfaces.Session;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;

namespace OneApp.Syrotec.Managers.Session;

/// <summary>
/// The state of the signed-in user's session: the update session, the personalised feed session,
/// the sound DSP filter chosen per product type during setup, and the products whose new-product
/// notice is not to be shown again. All of it starts over on sign-out.
/// </summary>
public interface ISessionManager
{
    IUpdateSession UpdateSession { get; }

    PersonalizedFeedSession PersonalizedFeedSession { get; }

    SoundDspFilterType GetSelectedSoundDspFilterType(ProductType productType);

    void RemoveSoundDspFilterType(ProductType productType);

    void DontShowNewProductFor(string serial);

    bool ShouldNotShowNewProductFor(string serial);
}
