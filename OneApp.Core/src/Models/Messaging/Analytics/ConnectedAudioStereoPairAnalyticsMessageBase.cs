/*
 * Analytics message for stereo pairing of connected audio products under the
 * ConnectedAudioStereoPair event. Static factories pick a result string and decide which timings
 * to fill. GetProperties always returns all four entries: product family, result and the two
 * timings.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using Product;

	public class ConnectedAudioStereoPairAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
	{
		private readonly string _product;
		private readonly string _pairingResult;
		private readonly double _potentialPeerTime;
		private readonly double _secondaryPairedTime;

		public ConnectedAudioStereoPairAnalyticsMessageBase(ProductInfo productInfo, ProductType productType, string pairingResult,
			double potentialPeerTime = 0, double secondaryPairedTime = 0)
			: base(productInfo, AnalyticTypes.ConnectedAudioStereoPair)
		{
			// Only the family name of the product type is kept, not the type itself.
			_product = productType.FamilyName;
			_pairingResult = pairingResult;
			_potentialPeerTime = potentialPeerTime;
			_secondaryPairedTime = secondaryPairedTime;
		}

		/// <summary>
		/// Both timings are always sent, and factories that do not measure them leave them at the
		/// default of 0. BreakStereoPair therefore reports 0 for both timings, and Failed reports a
		/// secondary time of 0.
		/// </summary>
		public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
		{
			{ "Product", _product },
			{ "PairingResult", _pairingResult },
			{ "PotentialPeerTime", _potentialPeerTime },
			{ "SecondaryPairedTime", _secondaryPairedTime }
		};

		public static ConnectedAudioStereoPairAnalyticsMessageBase Success(ProductInfo productInfo, ProductType productType,
			double potentialPeerTime, double secondaryPairedTime)
		{
			return new ConnectedAudioStereoPairAnalyticsMessageBase(productInfo, productType, "PairedSuccessfully", potentialPeerTime, secondaryPairedTime);
		}

		public static ConnectedAudioStereoPairAnalyticsMessageBase Failed(ProductInfo productInfo, ProductType productType,
			double potentialPeerTime)
		{
			return new ConnectedAudioStereoPairAnalyticsMessageBase(productInfo, productType, "PairingFailed", potentialPeerTime);
		}

		public static ConnectedAudioStereoPairAnalyticsMessageBase BreakStereoPair(ProductInfo productInfo, ProductType productType)
		{
			return new ConnectedAudioStereoPairAnalyticsMessageBase(productInfo, productType, "BreakStereoPair");
		}

		public static ConnectedAudioStereoPairAnalyticsMessageBase ConnectToTelevision(ProductInfo productInfo, ProductType productType)
		{
			return new ConnectedAudioStereoPairAnalyticsMessageBase(productInfo, productType, "ConnectedToTv");
		}

		/// <summary>
		/// Sets only the potential-peer time, by named argument, so SecondaryPairedTime stays 0;
		/// the result string is spelled exactly as the method name.
		/// </summary>
		public static ConnectedAudioStereoPairAnalyticsMessageBase GotPotentialPeersSucces(ProductInfo productInfo, ProductType productType, double time)
		{
			return new ConnectedAudioStereoPairAnalyticsMessageBase(productInfo, productType, "GotPotentialPeersSucces", potentialPeerTime: time);
		}
	}
}
