/*
 * Builds a four-component colour phase. The first three components are picker steps: each loads
 * the multipart colour list and then navigates to the multi-colour picker. A final component
 * applies the chosen colour. Components are added to the inherited Components list in the order
 * shown, and each component's tasks are chained in order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class MultipartColorPickerPhase : ProductSetupPhase
    {
        public MultipartColorPickerPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // Only this first step starts the loading task and passes true as the first navigation
            // argument; steps 2 and 3 pass false for both arguments.
            var colorPickerStep1Component = new ProductSetupComponent("ColorPickerStep1")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToMultiColorPicker(true, false)));
            Components.Add(colorPickerStep1Component);

            // Steps 2 and 3 differ only in their component names, so each fetches the colour list
            // again before showing the picker.
            var colorPickerStep2Component = new ProductSetupComponent("ColorPickerStep2")
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToMultiColorPicker(false, false)));
            Components.Add(colorPickerStep2Component);

            var colorPickerStep3Component = new ProductSetupComponent("ColorPickerStep3")
                .AddTask(SetupTaskFactory.CreateGetMultipartColorListTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToMultiColorPicker(false, false)));
            Components.Add(colorPickerStep3Component);

            // This is the only component in this phase marked AutomaticallyProceed; the three
            // picker steps are not.
            var productSetColor = new ProductSetupComponent("SetColor")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetColorTask())
                .AutomaticallyProceed();
            Components.Add(productSetColor);
        }
    }
}
