/*
 * Sets up a loading spinner showcase with two spinners that carry descriptions. One description is
 * short. The other is a long text that says it will be cut after two lines, so it shows how
 * overflowing descriptions are handled.
 */
using OneApp.Controls.LoadingSpinners;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    public class FormsLoadingSpinnerViewModel : ContentArchetypeViewModel
    {
        public FormsLoadingSpinnerViewModel(PlayerProgressExamplesPageViewModel viewModel)
        {
            LoadingSpinnerVM = new LoadingSpinnerWithDescriptionViewModel();
            LoadingSpinnerVM.Description = "Loading stuff...";

            LoadingSpinnerLongTextVM = new LoadingSpinnerWithDescriptionViewModel();
            LoadingSpinnerLongTextVM.Description = "Loading something (max two lines) with a very long description and will be cut of after two lines, but let me tell you more about it, because it is rather interesting.end.";
            
        }

        public LoadingSpinnerWithDescriptionViewModel LoadingSpinnerVM { get; }
        public LoadingSpinnerWithDescriptionViewModel LoadingSpinnerLongTextVM { get; }
        
    }
}
