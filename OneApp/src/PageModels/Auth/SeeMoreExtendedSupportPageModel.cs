/*
 * Shows the extended support explanation with a proactive support checkbox and saves every change
 * of that checkbox into the cached account options. Navigation must pass ComingFromSignUpKey. When
 * the page is not reached from sign-up, the current account options are copied into a local
 * AccountOptions and the checkbox starts from the stored value.
 */
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging.Notifications;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System.Text.Json;

namespace OneApp.PageModels.Auth;

public class SeeMoreExtendedSupportPageModel : ContentArchetypeViewModel
{
    public const string ComingFromSignUpKey = "ComingFromSignUpKey";

    private readonly IAppManagers appManagers;
    /// <summary>
    /// Local copy sent to UpdateAccountOptionsCacheAsync on every toggle. When coming from sign-up
    /// it keeps its default values apart from ProactiveSupport.
    /// </summary>
    private readonly AccountOptions accountOptions = new();

    private bool isComingFromSignUp;
    private bool isProactiveSupportAccepted;

    public SeeMoreExtendedSupportPageModel(IAppManagers appManagers)
    {
        PageTitle = Strings.FeatureResources.PageTitleSeeMoreExtendedSupport;
        this.appManagers = appManagers;
    }

    public string MainText => Strings.FeatureResources.SeeMoreExtendedSupportText.ReplaceBreakKeywordsWithNewLines();
    public string UncheckBoxExplanationText => Strings.FeatureResources.SeeMoreExtendedSupportUncheckBoxExplanationText;
    public string UncheckBoxLaterText => Strings.FeatureResources.SeeMoreExtendedSupportUncheckBoxLater;
    public string UncheckBoxText => Strings.FeatureResources.SeeMoreExtendedSupportUncheckBox;

    public bool IsComingFromSignUp
    {
        get => isComingFromSignUp;
        private set => Set(ref isComingFromSignUp, value);
    }

    public bool IsProactiveSupportAccepted
    {
        get => isProactiveSupportAccepted;
        set
        {
            // Every assignment, even one with the same value, starts a save that is not awaited.
            Set(ref isProactiveSupportAccepted, value);
            TriggerSaveProactiveSupport(value);
        }
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The key must be present and hold a JSON boolean such as true or false; a missing key or
        // any other text throws here.
        IsComingFromSignUp = System.Text.Json.JsonSerializer.Deserialize<bool>(parameters[ComingFromSignUpKey]);

        if (!IsComingFromSignUp)
        {
            var currentAccountOptions = appManagers.Account.GetAccountOptions();
            if (currentAccountOptions != null)
            {
                accountOptions.ProactiveSupport = currentAccountOptions.ProactiveSupport;
                accountOptions.AnalyticsEnabled = currentAccountOptions.AnalyticsEnabled;
                accountOptions.DranoLorEnabled = currentAccountOptions.DranoLorEnabled;

                // Writes the backing field instead of the property, so loading the stored value
                // does not start a save. A null ProactiveSupport shows as unchecked.
                isProactiveSupportAccepted = currentAccountOptions.ProactiveSupport ?? false;
                RaisePropertyChanged(nameof(IsProactiveSupportAccepted));
            }
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private async void TriggerSaveProactiveSupport(bool proactiveSupport)
    {
        // Being async void, the cache update runs unobserved and the setter returns before it
        // completes.
        isProactiveSupportAccepted = proactiveSupport;
        accountOptions.ProactiveSupport = proactiveSupport;

        await appManagers.Account.UpdateAccountOptionsCacheAsync(accountOptions);
    }
}
