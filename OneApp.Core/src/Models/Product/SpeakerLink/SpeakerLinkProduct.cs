/*
 * Pairs a product with its speaker link pair role. The parameterless constructor leaves both null,
 * so they must be set through the properties before use.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Core.Models.Product.SpeakerLink
{
    public class SpeakerLinkProduct
    {
        public SpeakerLinkProduct(IProduct product, SpeakerLinkPairRole role)
        {
            Product = product;
            SpeakerLinkRole = role;
        }
        public SpeakerLinkProduct()
        {
        }

        public IProduct? Product { get; set; }

        public SpeakerLinkPairRole? SpeakerLinkRole { get; set; }
    }
}
