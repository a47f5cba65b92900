namespace OneApp.Core.Models.Product.SweetSpot;

public static class SweetSpotValidationExtensions
{
    /// <summary>
    /// A valid sweet spot is Success; each limit it breaks has its own result.
    /// </summary>
    public static SweetSpotResult ToSweetSpotResult(this SweetSpotLimits.ValidationResult validationResult) => validationResult switch
    {
        SweetSpotLimits.ValidationResult.Valid => SweetSpotResult.Success,
        SweetSpotLimits.ValidationResult.TooClose => SweetSpotResult.LimitsTooClose,
        SweetSpotLimits.ValidationResult.TooFar => SweetSpotResult.LimitsTooFar,
        SweetSpotLimits.ValidationResult.RatioExceeded => SweetSpotResult.LimitsOutsideRatio,
        _ => SweetSpotResult.Failed
    };
}
