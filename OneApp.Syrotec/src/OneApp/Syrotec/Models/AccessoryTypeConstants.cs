using OneApp.Core.Models.Product;
using OneApp.SharedPortableAudio.Factories;

namespace OneApp.Syrotec.Models;

/// <summary>
/// Unique identifiable Syrotec accessory types.
/// </summary>
public static class AccessoryTypeConstants
{
    /// <summary>
    /// Unique Id for the DE10 case.
    /// </summary>
    public static Guid CaseTypeId => Guid.Parse("94f10b5a601d4dc7bbba203a0b6aeb18");

    /// <summary>
    /// Unique Id for the Calranex 950 case.
    /// </summary>
    public static Guid Calranex950CaseTypeId => Guid.Parse("5c98e8b239d44c3aa066aebec5701a93");

    /// <summary>
    /// Unique Id for the Ixmeren UC device.
    /// </summary>
    public static Guid DE11CaseTypeId => Guid.Parse("cf669daefefd4601b345bccab9aae8b9");

    /// <summary>
    /// Unique Id for the DE16 UC device.
    /// </summary>
    public static Guid DE16CaseTypeId => Guid.Parse("e0829a570ab04600b0515692815ce29b");


    /// <summary>
    /// Fetches the Syrotec case id from the type of product.
    /// </summary>
    /// <param name="productType"></param>
    /// <returns></returns>
    public static Guid GetAccessoryTypeId(ProductType productType)
    {
        // The 950 variants must be checked before plain DE10, since they map to their own case id.
        if (productType.Equals(PortableAudioProductTypeFactory.All.DE10_Calranex_950) ||
            productType.Equals(PortableAudioProductTypeFactory.All.DE10_Calranex_950_MS))
        {
            return Calranex950CaseTypeId;
        }

        if (productType.Equals(PortableAudioProductTypeFactory.All.DE11))
        {
            return DE11CaseTypeId;
        }

        if (productType.Equals(PortableAudioProductTypeFactory.All.DE10) ||
            productType.Equals(PortableAudioProductTypeFactory.All.DE10_WFH_UC) ||
            productType.Equals(PortableAudioProductTypeFactory.All.DE10_WFH_MS))
        {
            return CaseTypeId;
        }

        if (productType.Equals(PortableAudioProductTypeFactory.All.DE16))
        {
            return DE16CaseTypeId;
        }

        // Types with no listed case give Guid.Empty, and callers must check for it.
        return Guid.Empty;
    }
}
