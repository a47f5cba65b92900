/*
 * Product check results; the default zero value is VerifiedProduct.
 */
namespace OneApp.Core.Models.Http 
{
	public enum HttpVerificationResult
	{
		VerifiedProduct,
		IncorrectProduct,
		UnableToDetermine,
		Mismatch
	}
}
