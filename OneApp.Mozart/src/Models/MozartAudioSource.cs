/*
 * Source subclass whose only behaviour is the multiroom flag. The constructor taking only product
 * info leaves the rest to the base and marks the source as not multiroom-capable. The full
 * constructor forwards id, names, type and enabled/active state, passing null for the one base
 * argument between isEnabled and isActive, and marks it multiroom-capable.
 */
using OneApp.Core.Constants;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Playback;

namespace OneApp.Mozart.Models
{
	internal class MozartAudioSource : Source
	{
		public MozartAudioSource(ProductInfo productInfo) : base(productInfo)
		{
			SupportsMultiroom = false;
		}
		
		public MozartAudioSource(ProductInfo product, 
		                         string id, 
		                         string sourceName, 
		                         string sourceProductName, 
		                         string? sourceProductJid,
		                         SourceType sourceType,
		                         bool? isEnabled,
		                         bool? isActive = null)
			: base(product, id, sourceName, sourceProductName, sourceProductJid, sourceType, isEnabled, null, isActive)
		{
			SupportsMultiroom = true;
		}
	}
}
