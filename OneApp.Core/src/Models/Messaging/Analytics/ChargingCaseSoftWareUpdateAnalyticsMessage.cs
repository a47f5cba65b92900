/*
 * Analytics message for a charging case software update, keyed by the case serial number rather
 * than by a ProductInfo, since it derives straight from AnalyticsMessage under the
 * ChargingCaseSoftwareUpdate event. Each static factory fixes one status literal. GetProperties
 * returns a new three-entry dictionary on every read.
 */
namespace OneApp.Core.Models.Messaging.Analytics;

using System.Collections.Generic;
using System.Text.Json.Nodes;

public class ChargingCaseSoftwareUpdateAnalyticsMessage : AnalyticsMessage
{
	//  Charging case device serial number
	private readonly string _chargingCaseSerialNumber;

	// EnteringDFUMode, ErrorEnteringDFUMode, CaseWasAlreadyInDFUMode, Started, FOTACompleted, Success, Failed
	private readonly string _status;
	/// <summary>
	/// Product type defaults to EX, and none of the factories pass another value, so every
	/// factory-built message reports EX.
	/// </summary>
	private readonly string _productType;
	public ChargingCaseSoftwareUpdateAnalyticsMessage(string chargingCaseSerialNumber, string status, string productType = "EX") : base(AnalyticTypes.ChargingCaseSoftwareUpdate)
	{
		_chargingCaseSerialNumber = chargingCaseSerialNumber;
		_status = status;
		_productType = productType;
	}

	/// <summary>
	/// Keys are sent exactly as spelled here, including the lowercase first letter of
	/// chargingCaseSerialNumber and the capitalised Status and ProductType.
	/// </summary>
	public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
	{
		{ "chargingCaseSerialNumber", _chargingCaseSerialNumber },
		{ "Status", _status },
		{ "ProductType", _productType },
	};

	/// <summary>
	/// Each factory passes one fixed status literal, and these literals are the same ones listed in
	/// the comment above the status field.
	/// </summary>
	public static ChargingCaseSoftwareUpdateAnalyticsMessage EnteringDFUMode(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "EnteringDFUMode");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage ErrorEnteringDFUMode(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "ErrorEnteringDFUMode");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage CaseWasAlreadyInDFUMode(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "CaseWasAlreadyInDFUMode");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage Started(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "Started");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage FOTACompleted(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "FOTACompleted");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage Success(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "Success");
	}

	public static ChargingCaseSoftwareUpdateAnalyticsMessage Failed(string chargingCaseSerialNumber)
	{
		return new ChargingCaseSoftwareUpdateAnalyticsMessage(chargingCaseSerialNumber, "Failed");
	}
}
