using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Renames a user playlist: the name and description form fields; the save button is the model's footer.
/// </summary>
public class RenameUserPlaylistPage : FixedArchetype
{
    public RenameUserPlaylistPage(RenameUserPlaylistPageViewModel model) : base(model)
    {
        Container = new StackLayout
        {
            new FormFieldView { BindingContext = model.PlaylistNameFormFieldVM },
            new FormFieldView { BindingContext = model.PlaylistDescriptionFormFieldVM }
        };
    }
}
