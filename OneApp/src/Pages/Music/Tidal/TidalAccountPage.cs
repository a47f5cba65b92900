using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL account: the signed-in user's account info over the page model's action cells (subscription, sign out, ...).
/// </summary>
public class TidalAccountPage : FixedArchetype
{
    public TidalAccountPage(TidalAccountPageViewModel model) : base(model)
    {
        var stack = new VerticalStackLayout { new AccountInfoView { BindingContext = model.AccontInfoVM } };
        foreach (var cell in model.ActionCells)
        {
            stack.Children.Add(new CommandActionCell { BindingContext = cell });
        }
        Container = new ScrollView { Content = stack };
    }
}
