/*
 * Page shown once an update of a Zenith product has started. The constructor sets IsUpdating and
 * fixed started, body and estimate texts, and adds a Done button. Initialization resolves the
 * product from the JabberIdParameterKey parameter to fill ProductInfo, and Done navigates back.
 */
using System.Collections.Generic;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.InternalCommunication;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Pages;
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.Features.ProductHealthCheck;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using Unfinished;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public class ZenithSoftwareUpdatePageViewModel : UpdatingImageContentArchetypeViewModelBase
{
    public const string JabberIdParameterKey = "JabberIdParameterKey";

    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;

    public ZenithSoftwareUpdatePageViewModel(IAppServices appServices, IAppManagers appManagers)
    {
        _appServices = appServices;
        _appManagers = appManagers;

        // Set once here and never cleared in this class, so the page always presents itself as
        // updating.
        IsUpdating = true;
        PageTitle = FeatureResources.GeneralUpdateStarted;
        BodyText = FeatureResources.ProductSoftwareUpdateZenithBody;
        MetaText = FeatureResources.ProductSoftwareUpdateZenithUpdateEstimate;

        // Done only navigates back, so the page neither waits for nor reports the update's result.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralDone, new GuardedRelayCommand(Done));
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If the key is missing, jabberId stays null and is still passed to ResolveByJabberId.
        parameters.TryGetValue(JabberIdParameterKey, out string jabberId);

        var productFound = _appManagers.ProductList.ResolveByJabberId(jabberId);
        // When no product is found, ProductInfo becomes null rather than throwing.
        ProductInfo = productFound?.ProductInfo;

        await base.OnViewInitializedAsync(parameters);
    }

    private void Done()
    {
        _appServices.Navigation.GoBack();
    }
}
