using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

/// <summary>
/// This class is a usage example only. It uses the "FixedArchetype" example view model.
/// 
/// </summary>
public class FixedArchetypeExample : FixedArchetype
{
    /// <summary>
    /// The page keeps everything inside the screen with no scrolling, so the container must fit.
    /// </summary>
    public FixedArchetypeExample(FixedArchetypeExampleViewModel viewModel) 
        : base(viewModel)
    {
        Container = new BodyTextView
        {
            Text = "“Fixed” is a view for containing everything within the screen boundaries with no scroll, no matter what happens, ideal for custom controls. (Forexample Roomsense sweeps, powerlink configuration or stand calibration)"
        };
    }
}
