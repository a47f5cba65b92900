/*
 * Reads the voice-assistant language data from a BLE portable-audio product and stores it in the
 * setup parameters for later setup steps. It first fetches the supported locales and converts them
 * to display entries. It then fetches the current locale and stores its culture display name. A
 * busy status on either read, or a failed supported-locales read, sets a user-facing error and
 * throws. Without a BLE product the task does nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.Products.Capabilities;
using OneApp.SharedPortableAudio.Extensions;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;

public class GetVoiceAssistantDataTask : SetupTask<bool>
{
    /// <summary>
    /// Holds the converted list between the two reads. It is set on each run that gets past the
    /// supported-locales check.
    /// </summary>
    private List<OneApp.Core.Models.Product.VoiceAssistant.ChooseLanguage> _languages;
    public GetVoiceAssistantDataTask(OneApp.Core.Interfaces.Loading.IAppLoader appLoader)
        : base(appLoader)
    {
    }
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        IBlePortableAudioProduct productInterface = parameters.BlePortableAudioProduct;
        // A null product leaves both language parameters untouched and the task completes without
        // error.
        if (productInterface is not null)
        {
            var supportLocaleInfos = await productInterface.VoiceAssistantSupportedLocales.ValueTask;
            if (supportLocaleInfos.IsSuccess)
            {
                // A null value is not treated as busy and passes through to conversion, which then
                // yields an empty list.
                if (supportLocaleInfos.Value?.StatusCode == VoiceAssistantInfoStatus.ProductIsBusyTryAgainLater)
                {
                    // The error message is set before throwing so the caller has text to display
                    // for the failure.
                    ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupProductIsBusy, FeatureResources.ProductSetupTryAgain);
                    throw new SetupTaskException("Product is busy");

                }

                // Conversion happens before the second read, so a busy current-locale status still
                // discards this list by throwing before the assignment below.
                _languages = ConvertLanguages(supportLocaleInfos.Value?.AvailableLanguages);
                var localeInfos = await productInterface.VoiceAssistantLocale.ValueTask;
                // A failed current-locale read is not reported. Setup continues with the available
                // languages and no selected language.
                if (localeInfos.IsSuccess)
                {
                    if (localeInfos.Value is not null)
                    {
                        if (localeInfos.Value.StatusCode == VoiceAssistantInfoStatus.ProductIsBusyTryAgainLater)
                        {
                            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupProductIsBusy, FeatureResources.ProductSetupTryAgain);
                            throw new SetupTaskException("Product is busy");
                        }

                        // A null selected language becomes an empty culture name, and the display
                        // name of that culture is stored. A code the culture lookup rejects leaves
                        // the selected language unset.
                        try
                        {
                            var language = new CultureInfo(localeInfos.Value.SelectedLanguage ?? string.Empty);
                            parameters.SelectedVoiceAssistantLanguage = language.DisplayName;
                        }
                        catch (CultureNotFoundException)
                        {
                        }

                    }
                }

                // The available list is stored whether or not a selected language was found.
                parameters.AvailableVoiceAssistantLanguages = _languages;
            }
            else
            {
                ErrorMessage = new ErrorMessageBlock(FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex, FeatureResources.ProductSetupTryAgain);
                throw new SetupTaskException("Something went wrong.");
            }

        }
    }

    /// <summary>
    /// Maps each locale code to a display label plus its original code. The label comes from the
    /// culture lookup, whose display text depends on the running culture. If the lookup throws,
    /// three specific codes get fixed English labels and every other failing code is dropped
    /// silently. A null input returns an empty list.
    /// </summary>
    private List<ChooseLanguage> ConvertLanguages(List<string>? value)
    {
        var availableLanguages = new List<ChooseLanguage>();
        if (value is null)
        {
            return availableLanguages;
        }



        foreach (var lngComp in value)
        {

            try
            {
                // For example, a code the lookup accepts such as "fr-FR" becomes an entry with the
                // culture's display name as its label and "fr-FR" as its code.
                var language = new CultureInfo(lngComp);
                string label = language.DisplayName;
                availableLanguages.Add(new ChooseLanguage(label, lngComp));
            }
            catch (Exception)
            {
                // Fallback labels apply only when the culture lookup throws. The comparison is
                // exact and case-sensitive.
                if (lngComp == "en-ANZ")
                {
                    availableLanguages.Add(new ChooseLanguage("English (Australian / New Zealand)", lngComp));
                }
                else if (lngComp == "en-UK")
                {
                    availableLanguages.Add(new ChooseLanguage("English (United Kingdom)", lngComp));
                }
                else if (lngComp == "jp-JP")
                {
                    availableLanguages.Add(new ChooseLanguage("Japaneese (Japan)", lngComp));
                }
            }



        }

        return availableLanguages;
    }
}
