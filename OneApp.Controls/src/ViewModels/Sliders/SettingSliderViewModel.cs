using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Sliders;

/// <summary>
/// Adds nothing to the base; the type only lets views choose a settings slider layout.
/// </summary>
public class SettingSliderViewModel : BaseSliderViewModel
{
    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="SettingSliderViewModel"/>
    /// class.
    /// </summary>
    public SettingSliderViewModel(string title, int minValue, int maxValue, int value = 0) : base(title, minValue, maxValue, value)
    {
    }
    #endregion
}
