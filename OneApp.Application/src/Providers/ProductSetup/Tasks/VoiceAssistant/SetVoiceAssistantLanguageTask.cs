/*
 * Applies the user's chosen voice-assistant language to a portable product during setup. It
 * enables the assistant, then sets the locale, then pauses briefly. It is skipped when the skip
 * parameter says so or when the product, its voice assistant or the chosen language is missing.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Products.Capabilities;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using System;
using OneApp.Core.Models.Exceptions;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;

public class SetVoiceAssistantLanguageTask : SetupTask<bool>
{
    public SetVoiceAssistantLanguageTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // The same skip parameter also carries the chosen language used below.
        var skip = GetParameter<SkipVoiceAssistantParameter>(executionContext);
        if (skip.Skip)
        {
            return;
        }


        // All three conditions must hold. Otherwise the task returns silently without any error or
        // progress message.
        if (parameters.Product is IPortableProduct portableProduct && portableProduct.VoiceAssistant is not null && skip.ChosenLanguage is not null)
        {
           
                // Shows progress text while the product calls run.
                ProgressMessage = new MessageBlock(FeatureResources.ProductSetupLanguageOnProduct);
               
                // The assistant is enabled before its locale is set. The enable call's result is
                // not inspected.
                await portableProduct.VoiceAssistant.SetVoiceAssistantStateAsync(VoiceAssistantStatusEnum.Enabled);
                var result = await portableProduct.VoiceAssistant.SetCurrentVoiceAssistantLocaleAsync(new VoiceAssistantLocale(skip.ChosenLanguage));
                // Only a busy status is handled. Other statuses pass without any message.
                if (result.Status == BleApiResponseStatus.Busy)
                {
                    // A busy response records an error message and a formatted failure text, but
                    // does not throw, so execution continues to the delay.
                    SetErrorMessage(new ErrorMessageBlock(FeatureResources.ProductSetupProductIsBusy, FeatureResources.ProductSetupTryAgain), FeatureResources.ProductSetupLanguageOnProductFailed.SafeFormat(parameters.ProductSetup));
                }

                // A fixed three-second wait follows every attempt, busy or not. The cancellation
                // token is not passed to it.
                await Task.Delay(TimeSpan.FromSeconds(3));

        }
    }
}
