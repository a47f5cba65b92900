/*
 * Shows the apps from the injected cast-enabled apps list as one tappable row each, and ends this
 * setup step with a Done button. The rows are built when the view initializes. Every row shares
 * one command, which passes that row's app identifier pair to the external app service so the
 * service can open the app. Done moves the setup conductor on to its next component.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enumerations.Strings;
using OneApp.Core.Exceptions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Features.ProductSetup.Google
{
    public class GoogleCastEnabledAppsPageModel : ListArchetypeViewModel
    {
        private readonly IExternalAppService _externalAppService;
        private readonly ICastEnabledAppsList _castEnabledAppsList;
        public RelayCommand<KeyValuePair<string, string>> OpenAppCommand { get; }

        public GoogleCastEnabledAppsPageModel(IExternalAppService externalAppService, ICastEnabledAppsList castEnabledAppsList)
        {
            PageTitle = FeatureResources.PageTitleCastEnabledApps;
            _externalAppService = externalAppService.ThrowIfParameterIsNull(nameof(externalAppService));
            _castEnabledAppsList = castEnabledAppsList.ThrowIfParameterIsNull(nameof(castEnabledAppsList));

            // One command instance serves every row. Each row supplies its own identifier as the
            // command parameter, so the command holds no per-app state.
            OpenAppCommand = new RelayCommand<KeyValuePair<string, string>>(OpenApp);

            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralDone, new GuardedRelayCommand(Done));
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The rows are rebuilt from the injected list on each initialization, and ActionList
            // is replaced rather than changed in place. An empty source gives a page with no rows.
            var commandsApps = _castEnabledAppsList.Select(app => CreateCommandAction(app)).ToList();
            ActionList = new ObservableCollection<ActionCellBaseViewModel>(commandsApps);

            return base.OnViewInitializedAsync(parameters);
        }

        private CommandActionCellViewModel CreateCommandAction(ExternalApp app)
        {
            return new CommandActionCellViewModel(
                 app.Name,
                 OpenAppCommand,
                 ImageType.ArrowRight,
                 app.ImageType,
                 listActionItem: true,
                 commandParameter: app.AppIdentifier
            );
        }

        private async void Done()
        {
            // Done is the only way forward shown on this page; the footer is marked static here.
            await SetupConductor.NextComponentAsync();
        }

        private void OpenApp(KeyValuePair<string, string> appIdentifier)
        {
            _externalAppService.OpenApp(appIdentifier);
        }
    }
}
