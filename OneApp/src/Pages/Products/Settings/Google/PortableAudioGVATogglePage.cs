/*
 * Stacks an image loaded from the view model's Url above a switch cell driven by its
 * ToggleViewModel.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Google;

namespace OneApp.Pages.Products.Settings.Google;

public class PortableAudioGVATogglePage : FixedArchetype
{
    public PortableAudioGVATogglePage(PortableAudioGVATogglePageViewModel viewModel) : base(viewModel)
    {
       // The UI is built in the constructor, so Url and ToggleViewModel must be ready when the
       // page is created. Source is assigned once and not bound, so later changes to Url do not
       // show.
       CreateUI(viewModel);
    }

    private void CreateUI(PortableAudioGVATogglePageViewModel viewModel)
    {
        var stack = new AppStackLayout(Microsoft.Maui.Controls.StackOrientation.Vertical);

        Container = stack;

        var image = new CustomImage
        {
            Source = viewModel.Url,
            Aspect = Aspect.AspectFit
        };

        stack.Children.Add(image);

        var descCell = new SwitchWithDescriptionActionCell(viewModel.ToggleViewModel);

        stack.Children.Add(descCell);
    }
}
