/*
 * Shows a fixed page for a product whose setup is unreleased. The body comes from resources, and a
 * single static Next button advances the setup conductor to its next component with no parameter.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using System;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class ProductSetupUnreleasedViewModel : FixedArchetypeModel
{
    #region Properties

    public string Body => FeatureResources.ProductSetupUnreleasedBody;

    #endregion Properties

    #region Constructors

    public ProductSetupUnreleasedViewModel()
    {
        PageTitle = FeatureResources.PageTitleUnleasedProduct;
		FooterViewModel.IsStatic = true;
		FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, new RelayCommand(Next));
    }

    #endregion Constructors

    #region Command methods

    /// <summary>
    /// The method is async void so it fits RelayCommand's parameterless Action.
    /// </summary>
    private async void Next()
    {
        await SetupConductor.NextComponentAsync(null);
    }

    #endregion Command methods
}
