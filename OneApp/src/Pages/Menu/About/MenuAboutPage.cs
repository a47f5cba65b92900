using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.About;

namespace OneApp.Pages.Menu.About;

/// <summary>
/// About the app: the version (tapping it opens the hidden menu) and the terms of use and privacy
/// policy rows.
/// </summary>
public class MenuAboutPage : FixedArchetype
{
    public MenuAboutPage(MenuAboutPageModel model) : base(model)
    {
        var version = new DescriptionView { Text = model.Version };
        version.GestureRecognizers.Add(new TapGestureRecognizer { Command = model.DialogCommand });

        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children =
            {
                version,
                new CommandActionCell(model.TermsOfUseAction),
                new CommandActionCell(model.PrivacyPolicyAction)
            }
        };
    }
}
