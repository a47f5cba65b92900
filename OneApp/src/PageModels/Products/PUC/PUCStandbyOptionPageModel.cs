/*
 * Offers every PUCStandbyOption except Unknown as a radio, preselecting the option already in the
 * shared setting. On Done, it writes the chosen option into the setting and applies the whole
 * setting to the product through PUCAssistant. The flow advances only when applying the setting
 * succeeds; otherwise the page stays open. Friendly option texts can depend on the product.
 */
using OneApp.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.PUC;
using OneApp.Helpers.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using static OneApp.Core.Extensions.StringExtensions;

namespace OneApp.PageModels.Products.PUC;

public class PUCStandbyOptionPageModel : ListArchetypeViewModel
{
    private readonly PUCAssistant _pucAssistant;
    private IProduct _product;
    private PUCSourceSetting _setting;
    private string _subtitle;
    private bool _canProceed;
    private List<RadioItemViewModel> _radioItems = [];

    public PUCStandbyOptionPageModel(INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.Standby;
        _pucAssistant = new PUCAssistant(notificationManager);
        ListArchetypeType = ListArchetypeTypesEnum.Search;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralDone, new RelayCommand(Next), false);
    }

    public string Subtitle
    {
        get => _subtitle;
        private set => Set(ref _subtitle, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        _setting = SetupConductor.Parameters.PUCSourceSetting;
        Subtitle = StringExtensions.SafeFormat(FeatureResources.PUCStandbySubtitle, _setting?.DisplayName);
        // Enum.GetValues returns the members sorted by their underlying values, which sets the
        // order of the list.
        var options = Enum.GetValues(typeof(PUCStandbyOption)).Cast<PUCStandbyOption>().ToList();
        var allRadioItems = new List<RadioActionCellViewModel>();
        foreach (var option in options)
        {
            if (option == PUCStandbyOption.Unknown)
            {
                continue;
            }
            var optionText = _pucAssistant.GetFriendlyNameByStandbyOption(option, _product);
            // The Id is the enum member's name, so Next can turn the selection back into the
            // option with Enum.TryParse.
            allRadioItems.Add(new RadioActionCellViewModel(option.ToString(), optionText));
        }
        foreach (var item in allRadioItems)
        {
            // Compares option names, so a stored Unknown option marks no radio because Unknown is
            // never added.
            item.Value = item.Id == _setting?.PUCSetting?.StandbyOption.ToString();
        }

        RadioList = new("", null, items: null);
        RadioList.AddItemRange(allRadioItems);
        RadioList.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(RadioSelectionChanged);
        CheckCanProceed();

        return base.OnViewInitializedAsync(parameters);
    }

    private void RadioSelectionChanged(RadioActionCellViewModel radioCell)
    {
        // This page's footer uses the hero button instead of a primary button.
        FooterViewModel.Hero.IsEnabled = true;
    }

    private void CheckCanProceed()
    {
        FooterViewModel.Hero.IsEnabled = RadioList.Any(x => x.Value);
    }

    private async void Next()
    {
        if (_setting != null)
        {
            // If parsing fails, standbyOption keeps the enum's default value.
            Enum.TryParse<PUCStandbyOption>(RadioList.FirstOrDefault(x => x.Value).Id, out var standbyOption);
            _setting.PUCSetting.StandbyOption = standbyOption;

            // On a false result, the setting keeps the new option, but the flow stays on this
            // page.
            if (await _pucAssistant.ApplySettingsAsync(_product, _setting, null))
            {
                await SetupConductor.NextComponentAsync();
            }
        }
    }

}
