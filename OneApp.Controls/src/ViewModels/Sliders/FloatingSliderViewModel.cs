using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Sliders;

/// <summary>
/// Adds nothing to the base; the type only lets views choose a floating slider layout.
/// </summary>
public class FloatingSliderViewModel : BaseSliderViewModel
{
    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="FloatingSliderViewModel"/>
    /// class.
    /// </summary>
    public FloatingSliderViewModel(string title, int minValue, int maxValue, int value = 0) : base(title, minValue, maxValue, value)
    {
    }
    #endregion
}
