namespace OneApp.Application.Models.Products.ListeningModes;

/// <summary>
/// A listening-mode control whose ViewType decides how it is rendered.
/// </summary>
public interface ISoundFeature
{
    string Name { get; }

    ListeningModeSoundFeatureViewType ViewType { get; }

    bool DescriptionVisible { get; set; }

    /// <summary>
    /// Generic so one call serves sliders, switches and selects; the bool reports whether the value
    /// was accepted.
    /// </summary>
    bool SetValue<TValue>(TValue value);
}

public enum ListeningModeSoundFeatureViewType
{
    SettingsSlider,
    AmazingSlider,
    Switch,
    Select,
    // The edit page names the same kinds after the controls it draws.
    Slider = SettingsSlider,
    NumberSelection = AmazingSlider,
    OnOffSwitch = Switch
}
