using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging.Analytics;

namespace OneApp.Core.Models.Messaging.Analytics.SweetSpot;

/// <summary>
/// Records one calibration or reset attempt with its two distances, whether it succeeded, and
/// whether audio was playing.
/// </summary>
public class FlexibleSweetSpotTriggerCalibrationAnalyticsMessage : FlexibleSweetSpotAnalyticsMessageBase
{
    private const string CalibrationTypeKey = "FSSCalibrationType";
    private const string CalibrationDistancesKey = "FSSCalibrationDistances";
    private const string CalibrationResponseKey = "FSSCalibrationResponse";
    private const string AudioPlayingKey = "FSSAudioPlaying";
    private const string ErrorDescriptionKey = "FSSErrorDescription";
    
    private readonly FssCalibrationType _calibrationType;
    private readonly FssCalibrationResponse _calibrationResponse;
    private readonly bool _isPlaying;
    private readonly double _leftDistance;
    private readonly double _rightDistance;
    private readonly string _errorDescription;

    /// <summary>
    /// Analytics on SweetSpot calibration
    /// </summary>
    /// <param name="product">The product this event originated from.
    /// It is required that the product is <see cref="OneApp.Core.Extensions.ProductExtensions.IsMozartProduct(IProduct)"/>.
    /// If the product is not, it will raise an error.</param>
    /// <param name="isReset">True if calibration was a reset, false if it was a calibration</param>
    /// <param name="leftDistance">FSS left distance</param>
    /// <param name="rightDistance">FSS right distance</param>
    /// <param name="isPlaying">True if audio was playing</param>
    /// <param name="isSuccessful">True if calibration was successful, false if it failed</param>
    /// <param name="errorDescription">Optional description of the error if calibration failed</param>
    public FlexibleSweetSpotTriggerCalibrationAnalyticsMessage(IProduct product, bool isReset, double leftDistance, double rightDistance, bool isPlaying,
        bool isSuccessful, string errorDescription = "") : base(product, AnalyticTypes.FlexibleSweetSpotTriggerCalibration)
    {
        // The two flags are turned into named enum values so the event carries readable text
        // instead of booleans.
        _calibrationType = isReset ? FssCalibrationType.FssReset : FssCalibrationType.FssCalibration;
        _leftDistance = leftDistance;
        _rightDistance = rightDistance;
        _isPlaying = isPlaying;
        _calibrationResponse = isSuccessful ? FssCalibrationResponse.FssSuccess : FssCalibrationResponse.FssError;
        _errorDescription = errorDescription;
    }

    /// <summary>
    /// The distances go out as one string with three decimals, for example 1.2 and 0.75 give
    /// "[1.200, 0.750]". The number format follows the current culture, so a comma decimal
    /// separator would also appear inside the brackets.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new()
    {
        [CalibrationTypeKey] = _calibrationType.ToString(), 
        [CalibrationDistancesKey] = $"[{this._leftDistance:F3}, {this._rightDistance:F3}]",
        [CalibrationResponseKey] = _calibrationResponse.ToString(), 
        [AudioPlayingKey] = _isPlaying
    };

    public override void AddAdditionalBaseProperties(Dictionary<string, JsonNode> properties)
    {
        base.AddAdditionalBaseProperties(properties);

        // The error key is only added when a description is given, which with the default empty
        // string means only on explicit failure text.
        if (!string.IsNullOrEmpty(_errorDescription))
        {
            properties.Add(ErrorDescriptionKey, _errorDescription);
        }
    }

    private enum FssCalibrationType
    {
        FssCalibration,
        FssReset
    }

    private enum FssCalibrationResponse
    {
        FssError,
        FssSuccess
    }
}
