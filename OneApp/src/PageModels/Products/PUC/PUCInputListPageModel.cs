/*
 * Shows the product's PUC source settings as a radio list and, on continue, copies the chosen
 * entry's Id into the shared source setting before moving to the next setup step. The subtitle
 * names the device through the setting's DisplayName, which is carried in
 * SetupConductor.Parameters from the earlier steps. Continue is enabled when an entry is
 * preselected or the selection changes.
 */
using OneApp.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.PUC;
using OneApp.Helpers.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using static OneApp.Core.Extensions.StringExtensions;
using StringExtensions = OneApp.Core.Extensions.StringExtensions;

namespace OneApp.PageModels.Products.PUC;

public class PUCInputListPageModel : ListArchetypeViewModel
{
    private readonly PUCAssistant _pucAssistant;
    private IProduct _product;
    private PUCSourceSetting _setting;
    /// <summary>
    /// Holds the product's settings, so the selected radio's Id can be mapped back to a setting in
    /// Next.
    /// </summary>
    private List<PUCSourceSetting> _sourceSettings = [];
    private string _subtitle;

    public PUCInputListPageModel(INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.ConnectedInput;
        _pucAssistant = new PUCAssistant(notificationManager);
        ListArchetypeType = ListArchetypeTypesEnum.Search;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new RelayCommand(Next), false);
    }

    public string Subtitle
    {
        get => _subtitle;
        private set => Set(ref _subtitle, value);
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        _setting = SetupConductor.Parameters.PUCSourceSetting;
        // A null setting passes a null display name to the format.
        Subtitle = StringExtensions.SafeFormat(FeatureResources.PUCConnectedInput, _setting?.DisplayName);

        _sourceSettings = await _product.PUC.GetPUCSourceSettingsAsync();
        var radios = _sourceSettings
            .Select(x =>
            {
                var friendlyName = _pucAssistant.GetFriendlyNameById(x.Id);
                // A friendly name F and a display name D give "F - D"; an empty DisplayName shows
                // F alone.
                var text = string.IsNullOrEmpty(x.DisplayName) ? friendlyName : friendlyName + " - " + x.DisplayName;
                return new RadioActionCellViewModel(x.Id, text);
            })
            .ToList();

        foreach (var item in radios)
        {
            // Preselects the entry whose Id equals the Id already in the shared setting.
            item.Value = item.Id == _setting?.Id;
        }

        RadioList = new("", null, items: null);
        RadioList.AddItemRange(radios);
        RadioList.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(RadioSelectionChanged);
        CheckCanProceed();
    }

    private void RadioSelectionChanged(RadioActionCellViewModel radioCell)
    {
        FooterViewModel.Primary.IsEnabled = true;
    }

    private void CheckCanProceed()
    {
        // Reads selection state from RadioList directly, since this page has no search filtering.
        FooterViewModel.Primary.IsEnabled = RadioList.Any(x => x.Value);
    }

    private async void Next()
    {
        if (_setting != null && _product != null)
        {
            var selected = RadioList.FirstOrDefault(x => x.Value);
            var selectedSetting = _sourceSettings.FirstOrDefault(x => x.Id == selected?.Id);
            // Only Id is changed, so PucFile, DisplayName and the other fields set on earlier
            // pages are kept.
            _setting.Id = selectedSetting.Id;

            SetupConductor.Parameters.PUCSourceSetting = _setting;
            await SetupConductor.NextComponentAsync();
        }
    }
}
