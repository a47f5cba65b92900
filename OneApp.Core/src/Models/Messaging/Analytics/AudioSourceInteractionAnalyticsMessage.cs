/*
 * Product-specific analytics message that fixes the event type to AudioSourceTapped and overrides
 * nothing.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using Product;

	public class AudioSourceInteractionAnalyticsMessage : ProductSpecificAnalyticsMessageBase
	{
		public AudioSourceInteractionAnalyticsMessage(ProductInfo productInfo) : base(
			productInfo,
			AnalyticTypes.AudioSourceTapped)
		{
		}
	}
}
