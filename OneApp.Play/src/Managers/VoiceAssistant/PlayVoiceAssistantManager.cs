/*
 * Exposes voice assistant state for a Play product and writes status and locale changes back to
 * it. VoiceAssistantData wraps the product's lazy info, or an empty block when no product is
 * loaded. OnLoad subscribes to the product's change event and CleanUp unsubscribes, while
 * InitAsync raises the event once with the current data. Supported locales are built from the
 * available languages the product reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Managers;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Models.Api;

namespace OneApp.Play.Managers.VoiceAssistant;

public class PlayVoiceAssistantManager : PortableAudioProductManagerBase, IPortableAudioVoiceAssistantManager
{
    public LazyResultBlock<VoiceAssistantData> VoiceAssistantData => PortableProduct?.VoiceAssistantInfo ?? new();

    public event EventHandler<VoiceAssistantData> VoiceAssistantDataChanged;

    /// <summary>
    /// Only the status changes; the other fields are carried over from the current
    /// VoiceAssistantInfo result, and nothing is written unless that read succeeded.
    /// </summary>
    public async Task SetVoiceAssistantStateAsync(VoiceAssistantStatusEnum statusEnum)
    {
        // Reads Result without awaiting, so nothing is written unless a successful result is
        // already there.
        if (PortableProduct?.VoiceAssistantInfo?.Result.IsSuccess == true)
        {
            var newInfo = PortableProduct.VoiceAssistantInfo.Result.Value.UpdatedWith(statusEnum);
            await PortableProduct.WriteVoiceAssistantStatusAsync(newInfo);
        }
    }

    public LazyResultBlock<List<VoiceAssistantLocale>> GetSupportedVoiceAssistantLocales()
    {
        if (PortableProduct != null)
        {
            // Also reads Result without awaiting; a result that is not successful leads to an
            // empty block.
            var locales = PortableProduct.VoiceAssistantSupportedLocales.Result;
            if (locales.IsSuccess)
            {
                // Each available language string is wrapped as a locale.
                return new(locales.Value.AvailableLanguages.Select(l => new VoiceAssistantLocale(l)).ToList());
            }
        }
        return new();
    }

    public LazyResultBlock<VoiceAssistantLocale> GetCurrentVoiceAssistantLocale()
    {
        return new();
    }

    public async Task<BleApiResponse> SetCurrentVoiceAssistantLocaleAsync(VoiceAssistantLocale locale)
    {
        if (PortableProduct != null)
        {
            return await PortableProduct.WriteVoiceAssistantLocaleAsync(locale.Locale);
        }
        // A default response is returned when there is no product.
        return new();
    }

    protected override void OnLoad()
    {
        if (PortableProduct != null)
        {
            PortableProduct.VoiceAssistantDataChanged += OnVaDataChanged;
        }
    }

    protected override void CleanUp()
    {
        if (PortableProduct != null)
        {
            PortableProduct.VoiceAssistantDataChanged -= OnVaDataChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (PortableProduct != null)
        {
            // With no product loaded, this step is skipped and no initial event is raised.
            var data = await VoiceAssistantData!.ValueTask;
            if (data?.IsSuccess == true)
            {
                OnVaDataChanged(this, data.Value);
            }
        }
    }

    private void OnVaDataChanged(object sender, VoiceAssistantData e)
    {
        // Unlike the initial raise in InitAsync, the product's sender is passed through unchanged.
        VoiceAssistantDataChanged?.Invoke(sender, e);
    }
}
