/*
 * Names the noise-cancellation modes. The lowercase adaptiveANC and off share the values of
 * AdaptiveAnc and Off.
 */
namespace OneApp.Core.Models.Product.ANC;

public enum AncMode
{
	Off,
	Adaptive,
	Constant,
	AdaptiveAnc,
	Auto,
	ConstantAnc,
	Moving,
	On,
	adaptiveANC = AdaptiveAnc,
	off = Off
}
