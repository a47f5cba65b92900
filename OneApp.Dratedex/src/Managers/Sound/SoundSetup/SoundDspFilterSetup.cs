/*
 * Lists DSP filters from a DspFilterResource and activates one filter chosen by the caller.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

using Logging;
using System;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;

public class SoundDspFilterSetup : ISoundDspFilterSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoundDspFilterSetup));
    private readonly DspFilterResource _dspFilterResource;

    public SoundDspFilterSetup(DspFilterResource dspFilterResource)
    {
        _dspFilterResource = dspFilterResource;
    }
    public async Task<DspFilterList?> GetSoundDspFiltersAsync()
    {
        // A missing resource, a null request and an unsuccessful GET each return an empty
        // DspFilterList rather than null.
        var dspFilterRequest = _dspFilterResource?.BuildGetRequest();
        if (dspFilterRequest != null)
        {
            var result = await dspFilterRequest.ExecuteAsync();
            if (!result.IsSuccessful)
            {
                _logger.Warn("Failed to obtain valid list of dsp filters: " + result.Error?.ToLogString());
                return new DspFilterList();
            }

            return result.Body();
        }

        return new DspFilterList();
    }

    public async Task<bool> SetActiveDspfilterAsync(DspFilter? dspFilter)
    {
        // The activate request is built from the filter object itself, so the stored resource is
        // not used here. A null filter or a null request returns false without logging, while a
        // failed execution is logged and also returns false.
        var dspFilterRequest = dspFilter?.BuildActivateRequest();
        if (dspFilterRequest != null)
        {
            var result = await dspFilterRequest.ExecuteAsync();
            if (!result.IsSuccessful)
            {
                _logger.Warn("Failed to activate dspfilter: " + result.Error?.ToLogString());
                return false;
            }

            return true;
        }
        return false;
    }
}
