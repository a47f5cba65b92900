using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Source
{
    /// <summary>
    /// A source with no ids or names, built from product info and type alone.
    /// </summary>
    public class PortableSource : Source
    {
        public PortableSource(ProductInfo productInfo, SourceType type) 
            : base(productInfo, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                type)
        {
            
            // A Portable source doesn't need to set a masterspeaker or receive the full multiroom source state.
            SupportsMultiroom = false;
        }
    }
}
