/*
 * Lets the user edit one speaker group's crossover frequency and open the redirection level editor
 * for that group. Navigation parameters supply a serial number and a group id. Initialization
 * resolves the product, loads the raw speaker group and seeds the slider from it. Moving the
 * slider writes the value back into that same loaded group object and saves it through the
 * product, so edits are stored only when initialization found both the product and the group.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditBassManagementPageModel : ContentArchetypeViewModel
{
    #region Properties

    public CommandActionCellViewModel RedirectionLevelCell { get; }

    public FloatingSliderViewModel CrossoverFrequencyCell { get; }

    #endregion Properties

    #region Parameters

    public const string SerialNumberParameterKey = nameof(SerialNumberParameterKey);
    public const string SpeakerGroupIdParameterKey = nameof(SpeakerGroupIdParameterKey);

    #endregion Parameters

    #region Fields

    private readonly INavigationService _navigationService;
    private readonly IProductList _productList;

    private IProduct? _product;
    private SpeakerGroup? _speakerGroup;

    #endregion Fields

    public ListeningPositionEditBassManagementPageModel(INavigationService navigationService,
        IProductList productList)
    {
        PageTitle = FeatureResources.AdvancedListeningModeDynamicBassManagement;
        
        _navigationService = navigationService;
        _productList = productList;
        
        RedirectionLevelCell = new CommandActionCellViewModel(FeatureResources.ListeningPositionRedirectionLevel,
            new Microsoft.Maui.Controls.Command(NavigateToRedirectionLevel), ImageType.NavigationIcon,
            null, null, null, false, null, null, null, true);
        
        // The slider range is 20 to 300 with a starting value of 120, the same fallback used when
        // no speaker group loads.
        CrossoverFrequencyCell = new FloatingSliderViewModel(FeatureResources.ProductCrossoverFrequency, 20, 300,  120)
        {
            ValueChangedCommand = new Microsoft.Maui.Controls.Command<int>(OnCrossoverChanged)
        };
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Both keys must be present. If either is missing, or the serial number resolves to no
        // product, _product and _speakerGroup stay null. The slider then shows 120, and neither
        // navigation nor saving does anything.
        if (parameters.TryGetValue(SerialNumberParameterKey, out var serialNumber) && parameters.TryGetValue(SpeakerGroupIdParameterKey, out var groupId))
        {
            var productResolved = _productList.ResolveBySerialNumber(serialNumber);
            if (productResolved != null)
            {
                _product = productResolved;

                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(groupId);
            }
        }

        CrossoverFrequencyCell.Value = _speakerGroup?.CrossoverFrequency ?? 120;
        
        await base.OnViewInitializedAsync(parameters);
    }
    
    private void NavigateToRedirectionLevel()
    {
        // Needs both the product serial and the loaded group id; if initialization did not load
        // them, the tap is ignored.
        var serialNumber = _product?.ProductInfo?.Serial;
        if (serialNumber is not null)
        {
            var groupId = _speakerGroup?.Id;
            if (groupId is not null)
            {
                _navigationService.NavigateToListeningPositionRedirectionLevelEdit(serialNumber, groupId);
            }
        }
    }
    
    private async void OnCrossoverChanged(int crossoverFrequency)
    {
        if (_speakerGroup != null && _product != null)
        {
            // Stores the slider's current Value on the cached group, then saves the whole group. A
            // false result from the save is only logged, and the local object keeps the new value
            // either way.
            _speakerGroup.CrossoverFrequency = CrossoverFrequencyCell.Value;
            if (!await _product.SpeakerGroup.SetRawSpeakerGroupAsync(_speakerGroup))
            {
                _logger.Warn($"Speaker group was not saved in bass management: {_speakerGroup?.Id}");
            }
        }
    }
}
