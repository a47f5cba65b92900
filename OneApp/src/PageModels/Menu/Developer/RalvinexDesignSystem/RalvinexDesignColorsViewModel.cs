/*
 * Supplies the fixed labels and hex-code descriptions that a design-system colours page binds to.
 * The constructor sets only the title, and every property returns a constant, so nothing here
 * changes after construction.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignColorsViewModel : ContentArchetypeViewModel
{
    public RalvinexDesignColorsViewModel()
    {
        PageTitle = "Colours";
    }

    /// <summary>
    /// Getter-only constants, so no change notification is ever needed.
    /// </summary>
    public string RalvinexBlackText { get => "RalvinexBlack"; }

    public string RalvinexBlackDescription { get => "Text & Icon"; }

    public string RalvinexWhiteText { get => "RalvinexWhite"; }

    public string RalvinexWhiteDescription { get => "Text & Icon"; }

    public string RalvinexYellowText { get => "RalvinexYellow"; }

    public string MetaGreyText { get => "Meta Grey"; }

    public string WarningText { get => "Warning"; }

    public string HighlightText { get => "Highlight"; }

    /// <summary>
    /// Highlight and HighlightDark share a label and differ only by their descriptions, "D1D1D1"
    /// and "4D4D4D"; Selected and SelectedDark follow the same pattern.
    /// </summary>
    public string HighlightDescription { get => "D1D1D1"; }

    public string HighlightDarkText { get => "Highlight"; }

    public string HighlightDarkDescription { get => "4D4D4D"; }

    public string AcceptText { get => "Accept"; }

    public string SelectedText { get => "Selected"; }

    public string SelectedDescription { get => "E5E5E5"; }

    public string SelectedDarkText { get => "Selected"; }

    public string SelectedDarkDescription { get => "393939"; }

    /// <summary>
    /// ActionText and ActionDarkText return the same label and have no descriptions.
    /// </summary>
    public string ActionText { get => "Action"; }

    public string ActionDarkText { get => "Action"; }

    public string BackgroundText { get => "Background"; }

}
