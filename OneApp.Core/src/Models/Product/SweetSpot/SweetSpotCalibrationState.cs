/*
 * Calibration states valued 0 to 3; Failed aliases Failure.
 */
namespace OneApp.Core.Models.Product.SweetSpot
{
    public enum SweetSpotCalibrationState
    {
        Initialised,
        Successful,
        Failure,
        NotCalibrated,
        Failed = Failure
    }
}
