/*
 * Resolves a product to its BNR protocol API. A product that is not IBnrCapableProduct, or whose
 * API is null, throws InvalidOperationException, unless the flag is false, in which case null is
 * returned.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Dratedex.Api;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class BnrProductExtensions
	{
		public static BnrProtocolApi GetBnrProduct(this IProduct product, bool throwExceptionIfUnableToObtainBnrProduct = true)
		{
			var bnrApiProduct = (product as IBnrCapableProduct)?.BnrProtocolApi;

			if (bnrApiProduct != null)
				return bnrApiProduct;

			if (throwExceptionIfUnableToObtainBnrProduct)
				throw new InvalidOperationException($"Could not resolve product '{product}' to a BNR capable product");

			return null;
		}
	}
}
