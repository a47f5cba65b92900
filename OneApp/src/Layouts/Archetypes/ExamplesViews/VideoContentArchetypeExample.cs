using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

/// <summary>
/// This class is a usage example only. It uses the "VideoContentArchetype" with the "VideoContentArchetypeExampleViewModel" view model.
/// 
/// </summary>
public class VideoContentArchetypeExample : VideoContentArchetype
{
    /// <summary>
    /// The second base argument is false, unlike the image example.
    /// </summary>
    public VideoContentArchetypeExample(VideoContentArchetypeExampleViewModel model) 
        : base(model, false)     
    {
        // Body text comes from the view model's BodyText, which that model fills in.
        Container = new BodyTextView(model.BodyText);
    }
}
