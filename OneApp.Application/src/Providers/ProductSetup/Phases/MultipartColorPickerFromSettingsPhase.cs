/*
 * Configures a three-step multipart color picker, followed by a final component that applies the
 * color. Each picker step fetches the multipart color list again before it navigates. All three
 * navigate to the same view with two boolean arguments: (true, false) for step one, (false, false)
 * for step two and (false, true) for step three. Only step one and the set-color component start a
 * loading task. Only the set-color component is marked to proceed automatically.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class MultipartColorPickerFromSettingsPhase : ProductSetupPhase
    {
        public MultipartColorPickerFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            // Loading is started only here among the picker steps. The color list fetch comes
            // before the navigation.
            var color1Component = new ProductSetupComponent("ColorPickerStep1")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => 
                    navigationService.NavigateToMultiColorPicker(true, false)));
            Components.Add(color1Component);

            // The middle step passes false for both arguments and starts no loading task of its
            // own.
            var color2Component = new ProductSetupComponent("ColorPickerStep2")
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => 
                    navigationService.NavigateToMultiColorPicker(false, false)));
            Components.Add(color2Component);
            
            // The last picker step passes true as the second argument, the reverse of step one.
            var color3Component = new ProductSetupComponent("ColorPickerStep3")
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => 
                    navigationService.NavigateToMultiColorPicker(false, true)));
            Components.Add(color3Component);
            
            // Added after all three picker steps, so the color is set only after the third step.
            var setColorComponent = new ProductSetupComponent("SetColor")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetColorTask())
                .AutomaticallyProceed();
            Components.Add(setColorComponent);
        }
    }
}
