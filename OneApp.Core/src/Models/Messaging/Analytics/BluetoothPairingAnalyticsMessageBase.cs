/*
 * Analytics message recording which way Bluetooth pairing went for a product, under the
 * BluetoothPairing event. There is one static factory per PairingType member, and the chosen
 * member is reported as its name.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using Product;

	public class BluetoothPairingAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
	{
		private readonly PairingType _pairingType;

		public BluetoothPairingAnalyticsMessageBase(ProductInfo productInfo,
			PairingType pairingType)
			: base(productInfo, AnalyticTypes.BluetoothPairing)
		{
			_pairingType = pairingType;
		}

		/// <summary>
		/// The enum member is sent as its name, for example OldWay becomes the text OldWay, so
		/// renaming a member changes the reported value.
		/// </summary>
		public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
		{
			{ "PairingType", _pairingType.ToString() }
		};

		/// <summary>
		/// Factories return ITinyMessage so the result can be published directly without a cast.
		/// </summary>
		public static ITinyMessage CreateInAppPairing(ProductInfo productInfo)
		{
			return new BluetoothPairingAnalyticsMessageBase(productInfo, PairingType.InAppPairing);
		}

		public static ITinyMessage CreateOldWay(ProductInfo productInfo)
		{
			return new BluetoothPairingAnalyticsMessageBase(productInfo, PairingType.OldWay);
		}

		public static ITinyMessage CreateAlreadyPaired(ProductInfo productInfo)
		{
			return new BluetoothPairingAnalyticsMessageBase(productInfo, PairingType.AlreadyPaired);
		}

		public static ITinyMessage CreateNoPairing(ProductInfo productInfo)
		{
			return new BluetoothPairingAnalyticsMessageBase(productInfo, PairingType.NoPairing);
		}

		public enum PairingType
		{
			InAppPairing,
			OldWay,
			AlreadyPaired,
			NoPairing,
		}
	}
}
