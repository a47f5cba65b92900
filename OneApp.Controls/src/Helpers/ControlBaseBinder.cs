using OneApp.Core.Models;

namespace OneApp.Controls.Helpers;

/// <summary>
/// Binds a view's visibility and enabled state to the IsVisible and IsEnabled of the control view
/// model in its BindingContext.
/// </summary>
public static class ControlBaseBinder
{
    public static void SetupControlBaseBindings(this VisualElement element)
    {
        element.SetBinding(VisualElement.IsVisibleProperty, nameof(ControlViewModelBase.IsVisible));
        element.SetBinding(VisualElement.IsEnabledProperty, nameof(ControlViewModelBase.IsEnabled));
    }
}
