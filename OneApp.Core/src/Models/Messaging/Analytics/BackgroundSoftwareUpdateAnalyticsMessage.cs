/*
 * Analytics message reporting the progress of a background software update for one product, with
 * the event type fixed to BackgroundSoftwareUpdate. Callers build it through the four static
 * factories, and each factory pins one status string. The analytics side reads GetProperties to
 * get the status, the starting version, the target version and, for errors only, a message. Each
 * read of GetProperties builds a fresh dictionary from the readonly fields.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using Product;

	public class BackgroundSoftwareUpdateAnalyticsMessage : ProductSpecificAnalyticsMessageBase
	{
		/// <summary>
		/// Dictionary keys; note that the starting version is reported under
		/// ProductSoftwareVersion, not under a key matching the field name.
		/// </summary>
		private const string StartingVersionTag = "ProductSoftwareVersion";
		private const string SoftwareUpdateVersionTag = "SoftwareUpdateVersion";
		private const string ErrorMessageTag = "ErrorMessage";
		private const string StatusTag = "Status";
		/// <summary>
		/// Status values; each factory below passes exactly one of these.
		/// </summary>
		private const string StartedStatus = "Started";
		private const string InterruptedStatus = "Interrupted";
		private const string ErrorStatus = "Error";
		private const string CompletedStatus = "Completed";
		private readonly string _startingProductSoftwareVersion;
		private readonly string _softwareVersionToUpdateTo;
		private readonly string _errorMessage;
		private readonly string _status;

		public BackgroundSoftwareUpdateAnalyticsMessage(
			ProductInfo productInfo,
			string status,
			string startingVersion,
			string updateVersion,
			string errorMessage = null)
			: base(productInfo, AnalyticTypes.BackgroundSoftwareUpdate)
		{
			_status = status;
			_startingProductSoftwareVersion = startingVersion;
			_softwareVersionToUpdateTo = updateVersion;
			_errorMessage = errorMessage;
		}

		public override Dictionary<string, JsonNode> GetProperties
		{
			get
			{
				// Status and both versions are always added, so a null version is stored as a null
				// value under its key rather than dropped.
				var properties = new Dictionary<string, JsonNode>
				{
					{ StatusTag, _status },
					{ StartingVersionTag, _startingProductSoftwareVersion },
					{ SoftwareUpdateVersionTag, _softwareVersionToUpdateTo }
				};
				// ErrorMessage is added only when it is non-empty. Started, Interrupted and
				// Completed pass no message and so carry three keys, and an Error call with an
				// empty string carries three keys as well.
				if (!string.IsNullOrEmpty(_errorMessage))
				{
					properties.Add(ErrorMessageTag, _errorMessage);
				}

				return properties;
			}
		}

		public static BackgroundSoftwareUpdateAnalyticsMessage Started(ProductInfo productInfo,
			string productVersion, string softwareUpdateVersion)
		{
			return new BackgroundSoftwareUpdateAnalyticsMessage(
				productInfo,
				StartedStatus,
				productVersion,
				softwareUpdateVersion);
		}

		public static BackgroundSoftwareUpdateAnalyticsMessage Interrupted(ProductInfo productInfo,
			string productVersion, string softwareUpdateVersion)
		{
			return new BackgroundSoftwareUpdateAnalyticsMessage(
				productInfo,
				InterruptedStatus,
				productVersion,
				softwareUpdateVersion);
		}

		public static BackgroundSoftwareUpdateAnalyticsMessage Completed(ProductInfo productInfo,
			string productVersion, string softwareUpdateVersion)
		{
			return new BackgroundSoftwareUpdateAnalyticsMessage(
				productInfo,
				CompletedStatus,
				productVersion,
				softwareUpdateVersion);
		}

		/// <summary>
		/// The only factory that passes an error message through to the constructor.
		/// </summary>
		public static BackgroundSoftwareUpdateAnalyticsMessage Error(ProductInfo productInfo,
			string productVersion, string softwareUpdateVersion, string errorMessage)
		{
			return new BackgroundSoftwareUpdateAnalyticsMessage(
				productInfo,
				ErrorStatus,
				productVersion,
				softwareUpdateVersion,
				errorMessage);
		}
	}
}
