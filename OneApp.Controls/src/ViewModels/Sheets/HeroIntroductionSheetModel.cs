/*
 * Immutable content for an introduction sheet: a title, a summary, a URL for media of the given
 * type, the dismiss button text and an optional hero button.
 */
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Models.Sheets;

namespace OneApp.Controls.ViewModels.Sheets;

public class HeroIntroductionSheetModel
{
    public HeroIntroductionSheetModel(string title, string summary, string url, IntroductionSheetMediaType mediaType,
        string dismissButtonText, ButtonViewModel heroButtonViewModel = null)
    {
        Title = title;
        Summary = summary;
        Url = url;
        MediaType = mediaType;
        DismissButtonText = dismissButtonText;
        // Null when no hero button is passed.
        HeroButtonViewModel = heroButtonViewModel;
    }

    public string Title { get; }

    public string Summary { get; }

    public string Url { get; }

    public IntroductionSheetMediaType MediaType { get; }

    public string DismissButtonText { get; }

    public ButtonViewModel HeroButtonViewModel { get; }
}
