/*
 * Picks a display name for a product or, when the earbud case is asked for, for its case. Each
 * chain tries its sources in order and stops at the first non-empty one. Both chains end with the
 * generic product string from FeatureResources, so a non-null product never yields an empty name,
 * while a null product yields an empty string.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

namespace OneApp.Application.Extensions;

public static class ApplicationProductExtensions
{
	/// <summary>
	/// The null check here covers both chains, because GetAudioProductName reads product members
	/// without checking for null itself.
	/// </summary>
	public static string GetProductNameOrDefault(this IProduct product, bool isEarbudCase)
	{
		if (product == null)
		{
			return string.Empty;
		}
		if (isEarbudCase)
		{
			return GetProductCaseName(product);
		}
		return GetAudioProductName(product);
	}

	/// <summary>
	/// The product's own FriendlyName wins over the portable product's name, and both win over the
	/// product type's DisplayName.
	/// </summary>
	private static string GetAudioProductName(this IProduct product)
	{
		if (!string.IsNullOrEmpty(product.FriendlyName))
		{
			return product.FriendlyName;
		}
		string friendlyName = (product as IPortableProduct)?.GetPortableProduct()?.FriendlyName;
		if (!string.IsNullOrEmpty(friendlyName))
		{
			return friendlyName;
		}
		string displayName = product.ProductType?.DisplayName;
		if (!string.IsNullOrEmpty(displayName))
		{
			return displayName;
		}
		return FeatureResources.GeneralProduct;
	}

	private static string GetProductCaseName(this IProduct product)
	{
		// SyrotecProductCaseManager and ProductCase are not null-checked here, only the case's BLE
		// product is.
		string friendlyName = (product as ISyrotecProduct)?.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct?.FriendlyName;
		if (!string.IsNullOrEmpty(friendlyName))
		{
			return friendlyName;
		}
		string productCaseNameBasedOnType = product.GetProductCaseNameBasedOnType();
		if (!string.IsNullOrEmpty(productCaseNameBasedOnType))
		{
			return productCaseNameBasedOnType;
		}
		return FeatureResources.GeneralProduct;
	}

	/// <summary>
	/// Only the DE16 product type has a fixed case name. Any other type, or a null ProductType,
	/// gives an empty string so the caller falls back to the generic name.
	/// </summary>
	private static string GetProductCaseNameBasedOnType(this IProduct product)
	{
		if (product == null)
		{
			return string.Empty;
		}
		if (product.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) ?? false)
		{
			return "Ralvinex Grace Case";
		}
		return string.Empty;
	}
}
