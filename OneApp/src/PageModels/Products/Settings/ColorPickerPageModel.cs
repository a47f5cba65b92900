/*
 * Lets the user pick a product color during setup and hands the choice to the setup flow. On view
 * initialization it reads an optional hide-back-button flag from the navigation parameters, takes
 * the color list from SetupConductor.Parameters, and preselects either the color whose id matches
 * the product's "cover" entry or the first color. The footer's primary button runs Next. Next
 * builds a multi-color or single-color parameter from the selection and advances SetupConductor,
 * or exits the setup flow when nothing is selected. LeavingColorPickerViewPhase is raised on setup
 * exit and on the single-color path.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.ViewModels.Products;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Core.Helpers.Setup;

namespace OneApp.PageModels.Products.Settings
{
    public class ColorPickerPageModel : ContentArchetypeViewModel
    {
        public event EventHandler LeavingColorPickerViewPhase;

        public const string HideBackButtonParameterKey = "HideBackButtonParameterKey";

        private const string PlacementForColor = "cover";
        private readonly bool _forceHaveBackButton;
        private bool _hideBackButton;
        private ProductColorViewModel _selectedColor;

        private List<ProductColorViewModel> _colors = new();
        public List<ProductColorViewModel> Colors
        {
            get => _colors;
            private set => Set(ref _colors, value);
        }

        public override BackButtonTypesEnum BackButtonType
        {
            get
            {
                if (_hideBackButton)
                {
                    // A hidden back button is still kept enabled on Android standard setups;
                    // _forceHaveBackButton is fixed once in the constructor.
                    return _forceHaveBackButton ? BackButtonTypesEnum.Enabled : BackButtonTypesEnum.Disabled;
                }

                return BackButtonTypesEnum.Enabled;
            }
        }

        public ColorPickerPageModel(CoreDeviceInformation deviceInformation)
        {
            // Without setup parameters _forceHaveBackButton stays false, so a hide request then
            // disables the back button.
            if (SetupConductor.Parameters != null)
            {
                _forceHaveBackButton =
                    SetupConductor.Parameters.StartType == SetupStartType.StandardSetup && deviceInformation.PlatformType == PlatformType.Android;
            }

            NextCommand = new RelayCommand(Next);
            
            // The label is Save for a standard setup and Next otherwise, which includes the case
            // where Parameters is null.
            FooterViewModel.UsePrimaryButton(
                SetupConductor.Parameters?.StartType == SetupStartType.StandardSetup
                    ? FeatureResources.GeneralSave
                    : FeatureResources.GeneralNext, NextCommand);
        }

        public RelayCommand NextCommand { get; }

        public ProductColorViewModel SelectedColor
        {
            get => _selectedColor;
            set => Set(ref _selectedColor, value);
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            if (parameters.ContainsKey(HideBackButtonParameterKey))
            {
                // The value is read as JSON, so "true" or "false" parse and any other text makes
                // JsonSerializer throw.
                _hideBackButton = JsonSerializer.Deserialize<bool>(parameters[HideBackButtonParameterKey]);
            }

            // Unlike the constructor, this line requires SetupConductor.Parameters and its Product
            // to be non-null.
            var deviceColor = SetupConductor.Parameters.Product.ProductInfo.ColorMap;
            
            PageTitle = FeatureResources.PageTitleColor;
            // Colors must be assigned before PrepareSelectedColor, because that method searches
            // this list.
            Colors = SetupConductor.Parameters.Colors;
            PrepareSelectedColor(deviceColor);
            
            return base.OnViewInitializedAsync(parameters);
        }

        protected override void OnExitSetup()
        {
            LeavingColorPickerViewPhase?.Invoke(this, null);
        }

        private void PrepareSelectedColor(Dictionary<string, string> color)
        {
            if (color != null && color.ContainsKey(PlacementForColor))
            {
                _logger.Info($"Current selected color is: {color[PlacementForColor]}");
                // When no color id matches, SelectedColor becomes null and nothing is marked
                // selected, so Next will exit setup instead of advancing.
                SelectedColor = Colors.FirstOrDefault(x => x.ColorId.Equals(color[PlacementForColor]));
            }
            else
            {
                SelectedColor = Colors.FirstOrDefault();
            }

            if (SelectedColor != null)
            {
                SelectedColor.IsSelected = true;
            }
        }

        private async void Next()
        {
            if (SelectedColor != null)
            {
                ProductParameter chooseColorParameter;
                // Colors that carry Sub entries go through the multi-color parameter and do not
                // raise LeavingColorPickerViewPhase.
                if (SelectedColor.Sub != null)
                {
                    chooseColorParameter = TaskParams.CreateMultiColorParameter(SelectedColor.Sub);
                }
                else
                {
                    chooseColorParameter = TaskParams.CreateColorParameter(SelectedColor.ColorId,
                        PlacementForColor);
                    LeavingColorPickerViewPhase?.Invoke(this, null);
                }

                await SetupConductor.NextComponentAsync(chooseColorParameter);
            }
            else
            {
                await SetupConductor.ExitSetupFlowAsync();
            }
        }
    }
}
