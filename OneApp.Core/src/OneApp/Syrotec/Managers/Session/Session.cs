using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using System.Collections.Generic;

namespace OneApp.Syrotec.Managers.Session;

/// <summary>
/// Setup state kept for the app session.
/// </summary>
public class Session
{
    public Session()
    {
        DspFilterInSetupDict = new Dictionary<ProductType, SoundDspFilterType>();
        SerialsOfProductsNotToShowNewProductFor = new List<string>();
    }

    /// <summary>
    /// Sound DSP filter chosen during setup, at most one per product type.
    /// </summary>
    public Dictionary<ProductType, SoundDspFilterType> DspFilterInSetupDict { get; }

    // Serials of products used when the user decides to pair them to other system during setup but doesn't want the newly paired product to be promoted as default in UI
    // Once a product from that list is promoted as stream, it's removed from the list
    public List<string> SerialsOfProductsNotToShowNewProductFor { get; }
}
