using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;

namespace OneApp.Pages.Menu.Account;

/// <summary>
/// Marketing permissions explained: the main text (its privacy link opens the policy) and the
/// reference text (its link opens the annual report).
/// </summary>
public class SeeMoreMarketingPermissionsPage : ContentArchetype
{
    public SeeMoreMarketingPermissionsPage(SeeMoreMarketingPermissionsPageModel model) : base(model)
    {
        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children =
            {
                new BodyTextView { SpanText = model.MainFormattedText },
                new BodyTextView { SpanText = model.ReferenceFormattedText }
            }
        };
    }
}
