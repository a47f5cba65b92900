using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

/// <summary>
/// This class is a usage example only. It shows how "ImageTextArchetypeViewModel" should be used,
/// with the models that is supported. This is basicly a model for a page with a text in the header
/// by top image.
/// </summary>
public class ImageTextArchetypeExampleViewModel : ImageTextArchetypeViewModel
{

    /// <summary>
    /// Same as image with content, but the header text is given as formatted text and meta text.
    /// </summary>
    public ImageTextArchetypeExampleViewModel()
    {
        PageTitle = "Text Image content";
        ImageAspect = ImageAspect.AspectFill;
        ImageUrl = "https://images.example/sample-speaker.png";
        // The second argument is false for both texts.
        FormattedText = new FormattedText("Image in top with a default text content.", false);
        FormattedMetaText = new FormattedText("(Basicly the same as Image + Content, but text is used a lot)", false);
        FooterViewModel.UseHeroButton("Hero button", new RelayCommand(EmptyAction));
    }

    /// <summary>
    /// This is a test method to get a running example.
    /// </summary>
    private void EmptyAction() { }
}
