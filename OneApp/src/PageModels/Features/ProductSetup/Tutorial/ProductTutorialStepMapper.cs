/*
 * Maps a product type to its ordered list of tutorial steps through a static dictionary that is
 * filled once with lists defined on ProductTutorialStep. The view model calls GetProductSteps with
 * the type it resolved from the product info and copies the result into its own list.
 */
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;

namespace OneApp.PageModels.Features.ProductSetup.Tutorial;

/// <summary>
/// Help for getting tutorial steps by ProductType
/// </summary>
public static class ProductTutorialStepMapper
{
	/// <summary>
	/// Several product types share one step list, such as both E8 Sport variants, both Level
	/// variants and both Calranex 950 variants, so the same list instance is returned for each of
	/// them. Adding a key twice throws when the type is first used.
	/// </summary>
	private static readonly Dictionary<ProductType, List<ProductTutorialStep>> _productTypesGuideDictionary = new Dictionary<ProductType, List<ProductTutorialStep>>()
	{
		{ ProductTypeFactory.AllProducts.Paris, ProductTutorialStep.JalnoroBalance },
		{ ProductTypeFactory.AllProducts.ParisGVA, ProductTutorialStep.JalnoroBalanceGVA },
		{ ProductTypeFactory.AllProducts.TelveRoE8MKIII, ProductTutorialStep.TelveroE8 },
		{ ProductTypeFactory.AllProducts.TelveRoE8Sport, ProductTutorialStep.TelveroE8Sport },
		{ ProductTypeFactory.AllProducts.TelveRoE8SportRapha, ProductTutorialStep.TelveroE8Sport },
		{ ProductTypeFactory.AllProducts.DH5, ProductTutorialStep.TelveroHX },
		{ ProductTypeFactory.AllProducts.NewYork, ProductTutorialStep.JalnoroLevel },
		{ ProductTypeFactory.AllProducts.NewYorkGVA, ProductTutorialStep.JalnoroLevel },
		{ ProductTypeFactory.AllProducts.S58, ProductTutorialStep.S58 },
		{ ProductTypeFactory.AllProducts.Jalnoro_A5, ProductTutorialStep.Jalnoro_A5 },
		{ ProductTypeFactory.AllProducts.Tokyo, ProductTutorialStep.Tokyo },
		{ ProductTypeFactory.AllProducts.TokyoGVA, ProductTutorialStep.TokyoGVA },
		{ ProductTypeFactory.AllProducts.DH2, ProductTutorialStep.TelveRoDH2 },
		{ ProductTypeFactory.AllProducts.TelveRoEQ, ProductTutorialStep.TelveRoEQ },
		{ ProductTypeFactory.AllProducts.TelveRoEX, ProductTutorialStep.TelveRoEX },
		{ ProductTypeFactory.AllProducts.DP3, ProductTutorialStep.Dp3 },
		{ ProductTypeFactory.AllProducts.Calranex980, ProductTutorialStep.Calranex980 },
		{ ProductTypeFactory.AllProducts.TortaniaPortalMS, ProductTutorialStep.TortaniaPortalMS },
		{ ProductTypeFactory.AllProducts.TortaniaPortalUC, ProductTutorialStep.TortaniaPortalUC },
		{ ProductTypeFactory.AllProducts.JALNORO_A9_5GEN, ProductTutorialStep.JalnoroA9_5Gen },
		{ ProductTypeFactory.AllProducts.JALNORO_2_3GEN, ProductTutorialStep.Jalnoro2_3Gen },
		{ ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950, ProductTutorialStep.Calranex950 },
		{ ProductTypeFactory.AllProducts.DH14, ProductTutorialStep.DH14 },
		{ ProductTypeFactory.AllProducts.DE16, ProductTutorialStep.DE16 },
		{ ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS, ProductTutorialStep.Calranex950 },
	};

	/// <summary>
	/// Returns the shared list stored for the type, not a copy, so callers should copy it before
	/// changing it, as ProductTutorialViewModel does. A type with no entry yields null rather than
	/// an empty list, and callers must check for that.
	/// </summary>
	public static List<ProductTutorialStep> GetProductSteps(ProductType productType)
	{
		// The boolean result is ignored. On a miss, TryGetValue sets the out value to default,
		// which for a list is null, and that null is what gets returned. Keys are matched through
		// the dictionary's default equality for ProductType.
		_productTypesGuideDictionary.TryGetValue(productType, out List<ProductTutorialStep> tutorialSteps);
		return tutorialSteps;
	}
}
