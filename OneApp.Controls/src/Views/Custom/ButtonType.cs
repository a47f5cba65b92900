namespace OneApp.Controls.Views.Custom;

/// <summary>
/// Defines the variation of the button
/// </summary>
public enum ButtonType
{
    /// <summary>
    /// Default button
    /// </summary>
    Default,

    /// <summary>
    /// Button with icon but no background color
    /// </summary>
    BasicIconButton,

    /// <summary>
    /// Button container
    /// </summary>
    ButtonContainer,

    /// <summary>
    /// Button with icon and circle border
    /// </summary>
    IconButton,

    /// <summary>
    /// Primary button with dark background
    /// </summary>
    PrimaryButton,

    /// <summary>
    /// Text-only button
    /// </summary>
    RedTextOnlyButton,

    /// <summary>
    /// Button style with primary color and contrasting border
    /// </summary>
    SecondaryButton,

    /// <summary>
    /// Button with no border, primary color name TTeLCBody
    /// </summary>
    TertiaryButton,

    /// <summary>
    /// Text-only button
    /// </summary>
    TextOnlyButton,

    /// <summary>
    /// Small filled button
    /// </summary>
    SmallFilledButton,

    /// <summary>
    /// Large Filled button with primary tint
    /// </summary>
    HeroButton
}
