namespace OneApp.Interfaces;

/// <summary>
/// Fades a view as scrolling moves from FadeStartOffset to FadeCompleteOffset.
/// </summary>
public interface IScrollFadeBehavior
{
    /// <summary>
    /// Scroll offset at which the behavior will start to fade the view.
    /// </summary>
    double FadeStartOffset { get; }

    /// <summary>
    /// Scroll offset at which the behavior will finish fading the view.
    /// </summary>
    double FadeCompleteOffset { get; }

    /// <summary>
    /// Receives the current scroll offset together with the opacity derived from the fade offsets.
    /// </summary>
    void OnScrollFade(double scrollY, double opacity);
}
