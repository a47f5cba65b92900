using OneApp.Controls.Extensions;
using OneApp.Core.Localization;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Utilities.Video;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

/// <summary>
/// This class is a usage example only. It shows how "VideoContentArchetypeExampleViewModel" should be used,
/// with the models that is supported.
/// </summary>
public class VideoContentArchetypeExampleViewModel : VideoContentArchetypeViewModel
{
    /// <summary>
    /// Default contructor.
    /// </summary>
    public VideoContentArchetypeExampleViewModel() : base()
    {
        PageTitle = "Video content";

        // The video area is 500 units high.
        VideoHeight = 500;
        VideoPlayerMode = VideoPlayerModeEnum.FloatingWindow;
        VideoFileType = FileType.Mov;
        // The path and the floating title are both made from the Mov type name and its
        // description.
        VideoFilePath = $"{FileType.Mov}.{FileType.Mov.Description()}";

        FloatingTitle = $"{FileType.Mov}.{FileType.Mov.Description()}";
        // The back arrow comes from the FontelloRalvinex icon font glyph.
        FloatingImage = new FontImageSource { Glyph = ((char)FontImageEnum.ArrowLeft).ToString(), FontFamily = "FontelloRalvinex" };
        // With no arguments, the three footer buttons use their defaults.
        FooterViewModel.UseThreeButtons();

        BodyText.FormattedText = new FormattedText("Video Content Archetype");
    }
}
