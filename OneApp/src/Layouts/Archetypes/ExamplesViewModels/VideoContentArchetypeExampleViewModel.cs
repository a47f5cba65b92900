/*
 * A demo view model for the video archetype. Its constructor sets a looping source URL for the
 * NewYork product's welcome video, taken from the product video provider, plus a page title and
 * body text. It also sets a static footer with one hero button that calls SomeCommand.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Providers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces.Managers.AppContent;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

public class VideoContentArchetypeExampleViewModel : VideoContentArchetypeViewModel
{
    public BodyTextViewModel BodyText { get; set; } = new BodyTextViewModel();

    public VideoContentArchetypeExampleViewModel()
    {
        SourceUrl = ProductVideoProvider.GetProductVideoUrlOrNull(ProductTypeFactory.AllProducts.NewYork, VideoType.WelcomeVideo);
        Loop = true;
        PageTitle = "Video archetype";
        BodyText.Text = "This is a video content archetype with a body text under";
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton("Hohoho", new RelayCommand(SomeCommand));
    }

    private void SomeCommand()
    {
    }
}
