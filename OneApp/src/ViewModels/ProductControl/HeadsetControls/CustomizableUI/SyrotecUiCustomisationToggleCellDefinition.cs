namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// A cell that turns a whole input of the earbud on or off.
/// </summary>
public class SyrotecUiCustomisationToggleCellDefinition : SyrotecUiCustomisationCellDefinitionBase
{
    public SyrotecUiCustomisationToggleCellDefinition(string title, EnableDisableComponentEnum component)
        : base(title)
    {
        EnableDisableComponent = component;
    }

    /// <summary>
    /// The input the toggle switches. The force-press input is named ForcePressTap where the cells
    /// are defined and ForcePress where they are handled: one value.
    /// </summary>
    public enum EnableDisableComponentEnum
    {
        ProximityTap,
        ForcePress,
        ForcePressTap = ForcePress,
    }

    public EnableDisableComponentEnum EnableDisableComponent { get; }
}
