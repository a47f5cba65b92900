/*
 * Copies device-reported fields onto ProductInfo, at present only SoftwareVersion. Each change is
 * recorded in a ChangeSet that is returned to the caller.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductChange;
using OneApp.Logging;
using OneApp.Dratedex.Models.Products;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class BnrDeviceInfoExtensions
	{
		public static ChangeSet UpdateFromBnrDeviceInfo(this ProductInfo productInfo, DratedexDeviceInfo deviceInfo, ILogger logger, bool registerForSynchronizationOnChanges = true)
		{
			var change = new ChangeSet();

			change.Set(nameof(productInfo.SoftwareVersion),
				() => productInfo.SoftwareVersion,
				(value) => { productInfo.SoftwareVersion = value; },
				deviceInfo.SoftwareVersion);

			// Logging and registration for synchronization happen only when the ChangeSet reports
			// changes; the logger may be null.
			if (change.HasChanges)
			{
				logger?.Info($"ProductInfo changed: {change}");

				if (registerForSynchronizationOnChanges)
					productInfo.RegisterForSynchronization();
			}

			return change;
		}
	}
}
