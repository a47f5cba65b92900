/*
 * Sets how a product's picture is chosen by editing the ProductImages part of its
 * DeviceCloudConfiguration, then pushing the whole configuration to the repository under the
 * product's serial. The picture can be a fetched shape asset, one or two speaker asset names, or
 * an empty ProductImages after a reset. GetConnectedSpeakerAssetsAsync derives speaker asset names
 * from the product's connected output speakers. SetConnectedSpeakersProductImageAsync re-applies
 * asset names already stored in the configuration.
 */
using OneApp.Application.Helpers.Product;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;

namespace OneApp.Application.Helpers.Product;

public static class ProductImageHelper
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductImageHelper");

	/// <summary>
	/// The shape asset is fetched before the configuration is flagged to use it. The repository is
	/// updated last, so it receives the flag.
	/// </summary>
	public static async Task SetShapeImageAndFetchAsync(IProduct product, IAssetManager assetManager, IRepository repository, ShapeConfiguration shapeConfiguration = null)
	{
		await assetManager.FetchProductShapeAssetAsync(product.ProductInfo, shapeConfiguration);
		SetShapeProductImage(product);
		await repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, product.ProductInfo.GetDeviceCloudConfigurationOrDefault());
	}

	public static async Task<bool> SetExternalProductImageAsync(IProduct product, string primarySpeakerType, string secondarySpeakerType, IRepository repository)
	{
		DeviceCloudConfiguration cloudConfiguration = product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
		// ProductImages is replaced rather than edited, so any earlier UseShapeImage flag is
		// dropped in favour of the speaker assets. The method always returns true.
		cloudConfiguration.ProductImages = new ProductImages
		{
			PrimaryAsset = primarySpeakerType,
			SecondaryAsset = secondarySpeakerType
		};
		product.ProductInfo.UpdateDeviceCloudConfiguration(cloudConfiguration);
		await repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, product.ProductInfo.GetDeviceCloudConfigurationOrDefault());
		return true;
	}

	public static async Task ResetProductImageAsync(IProduct product, IRepository repository)
	{
		DeviceCloudConfiguration cloudConfiguration = product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
		cloudConfiguration.ProductImages = new ProductImages();
		product.ProductInfo.UpdateDeviceCloudConfiguration(cloudConfiguration);
		await repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, product.ProductInfo.GetDeviceCloudConfigurationOrDefault());
	}

	public static async Task<bool> SetConnectedSpeakersProductImageAsync(IProduct product, IRepository repository)
	{
		ProductImages productImages = product.ProductInfo?.DeviceCloudConfiguration?.ProductImages;
		// Without a stored primary asset there is nothing to re-apply, so the method returns false
		// and writes nothing.
		if (productImages == null || productImages.PrimaryAsset == null)
		{
			return false;
		}
		return await SetExternalProductImageAsync(product, productImages.PrimaryAsset, productImages.SecondaryAsset, repository);
	}

	public static async Task<(string PrimaryAsset, string SecondaryAsset)?> GetConnectedSpeakerAssetsAsync(IProduct product)
	{
		// Keeps only configurable speakers whose type maps to a non-empty asset name. The query is
		// deferred, so the filter runs again for each of FirstOrDefault and LastOrDefault over the
		// speakers already fetched.
		IEnumerable<OutputSpeaker> values = from x in await product.Output.GetConnectedSpeakersAsync()
			where x.IsConfigurable && !string.IsNullOrEmpty(PowerLinkNameConverter.ConvertNameToAsset(x.Type))
			select x;
		OutputSpeaker outputSpeaker = values.FirstOrDefault();
		// The first match becomes the primary asset unless its type is "Other", in which case the
		// result is null. For example, matches A, B and C give (A, C), and a single match A gives
		// (A, null).
		if (outputSpeaker != null && !(outputSpeaker.Type == "Other"))
		{
			string primaryAsset = outputSpeaker.Type;
			string secondaryAsset = null;
			OutputSpeaker lastOutputSpeaker = values.LastOrDefault();
			if (lastOutputSpeaker != null && lastOutputSpeaker != outputSpeaker)
			{
				secondaryAsset = lastOutputSpeaker.Type;
			}
			return (PrimaryAsset: primaryAsset, SecondaryAsset: secondaryAsset);
		}
		return null;
	}

	private static void SetShapeProductImage(IProduct product)
	{
		DeviceCloudConfiguration cloudConfiguration = product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
		cloudConfiguration.ProductImages = new ProductImages
		{
			UseShapeImage = true
		};
		product.ProductInfo.UpdateDeviceCloudConfiguration(cloudConfiguration);
		_logger.Info("Setting product name " + product.FriendlyName + " to use shape image");
	}
}
