/*
 * A side view that centres a single B22Label, whose content comes from the LabelViewModel passed
 * to AttachViewModel. The label is created in the constructor, so AttachViewModel can be called at
 * any time afterwards.
 */
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.Sliders.HeroSliders.Sides
{
    public class HeroSliderTextSideView : HeroSliderSideView
    {
        private readonly B22Label _label;

        public HeroSliderTextSideView()
        {
            _label = new B22Label();
            _label.VerticalOptions = LayoutOptions.Center;
            _label.HorizontalOptions = LayoutOptions.Center;
            Content = _label;
        }

        public void AttachViewModel(LabelViewModel labelViewModel)
        {
            _label.AttachViewModel(labelViewModel);
        }
    }
}
