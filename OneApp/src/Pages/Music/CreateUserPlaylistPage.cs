using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Creates a user playlist: the name and description form fields; the create button is the model's footer.
/// </summary>
public class CreateUserPlaylistPage : FixedArchetype
{
    public CreateUserPlaylistPage(CreateUserPlaylistPageViewModel model) : base(model)
    {
        Container = new StackLayout
        {
            new FormFieldView { BindingContext = model.PlaylistNameFormFieldVM },
            new FormFieldView { BindingContext = model.PlaylistDescriptionFormFieldVM }
        };
    }
}
