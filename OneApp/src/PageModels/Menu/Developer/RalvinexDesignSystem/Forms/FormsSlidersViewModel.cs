/*
 * Provides titles and fixed values for a sliders showcase page, plus a command that receives
 * integer slider values.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    public class FormsSlidersViewModel : ContentArchetypeViewModel
    {
        public FormsSlidersViewModel()
        {
            PageTitle = "Sliders";

            // The command takes an int and passes it to OnValueChanged, whose body is empty, so
            // slider moves change no state here.
            OnChangedCommand = new RelayCommand<int>(OnValueChanged);
        }

        public string NativeSliders => "Native sliders via custom renderer";
        public string FormsSliders => "Forms sliders";
        public string SliderTitle => "Slider title";

        public string SettingSliderDefaultTitle => "Setting slider default";
        public string SettingSlider6to6Title => "Setting slider -6 to 6";
        public string SliderTitleDefault => "Step slider default";
        public string SliderTitle10to90 => "Step slider 10-90";

        public string FloatingSliderTitleDefault => "Floating slider default";
        public string FloatingSliderTitle10to90 => "Floating slider 10-90";

        public RelayCommand<int> OnChangedCommand { get; }
        /// <summary>
        /// SliderValue and SliderValueHeight are computed constants with no setter. Bindings read 2
        /// and 20, and a moved slider cannot write back to them.
        /// </summary>
        public int SliderValue => 2;
        public int SliderValueHeight => 20;

        private void OnValueChanged(int value)
        {
        }
    }
}
