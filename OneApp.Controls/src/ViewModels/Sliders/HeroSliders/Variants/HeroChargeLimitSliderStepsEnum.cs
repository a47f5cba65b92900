namespace OneApp.Controls.ViewModels.Sliders.HeroSliders.Variants;

/// <summary>
/// Defines the Hero Steps as an enum
/// </summary>
public enum HeroChargeLimitSliderStepsEnum
{
    /// <summary>
    /// Limit 80
    /// </summary>
    Limit80 = 0,

    /// <summary>
    /// Limit 85
    /// </summary>
    Limit85 = 1,

    /// <summary>
    /// Limit 90
    /// </summary>
    Limit90 = 2,

    /// <summary>
    /// Limit 95
    /// </summary>
    Limit95 = 3,

    /// <summary>
    /// Limit 100 => Full Charge
    /// </summary>
    FullCharge = 4
}
