/*
 * Builds the five sound-wall requests: a PUT of the configuration string, GETs of the status,
 * information and node count, and a PUT that plays a test tone. Each method starts from one of the
 * relative path constants and binds it with the shared protocol API. It returns the built request
 * without sending it. The relative paths only resolve through that parent binding.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

/// <summary>
/// Builds sound-wall requests; each call makes a new link bound to "/RalvinexZone/Zone/", so nothing is
/// cached between calls.
/// </summary>
public class SoundWallSetupApi
{
    public const string ConfigPath = "./Sound/SoundwallConfiguration/";
    public const string StatusPath = "./Sound/SoundwallStatus/";
    public const string InformationPath = "./Sound/SoundwallInformation/";
    public const string TestTonePath = "./Sound/SoundwallTestTone/";
    public const string NumberOfNodesPath = "./Sound/SoundwallNumberOfNodes/";

    private readonly BnrProtocolApi _protocolApi;

    public SoundWallSetupApi(BnrProtocolApi protocolApi)
    {
        _protocolApi = protocolApi;
    }

    /// <summary>
    /// The caller's string goes into the body unchanged inside SoundWallConfigurationData, and the
    /// reply is typed as an empty body.
    /// </summary>
    public BnrRequest<EmptyBody> GetUpdateConfigurationRequest(string stringifiedConfiguration)
    {
        return new BnrLink<EmptyBody>(ConfigPath)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            .UsePut(new SoundWallConfigurationData { SoundWallConfiguration = stringifiedConfiguration })
            .Build();
    }

    public BnrRequest<SoundWallStatusResponse> GetSoundWallStatusRequest()
    {
        return new BnrLink<SoundWallStatusResponse>(StatusPath)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            .UseGet()
            .UnwrapResponse()
            .Build();
    }

    public BnrRequest<SoundWallInformationResponse> GetSoundWallInformationRequest()
    {
        return new BnrLink<SoundWallInformationResponse>(InformationPath)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            .UseGet()
            .UnwrapResponse(true)
            .Build();
    }

    public BnrRequest<EmptyBody> GetSoundWallTestToneRequest(int amplifierNumber, int speakerNumber,
        bool activateLocalizationNoise)
    {
        // amplifierNumber is sent as the node field; true for activateLocalizationNoise selects
        // pink noise, and false selects a sweep.
        var testTone = new TestToneData
        {
            Node = amplifierNumber,
            Speaker = speakerNumber,
            SoundType = activateLocalizationNoise ? SoundType.Pink : SoundType.Sweep
        };

        // The tone is nested under a testTone key, so the body reads
        // {"testTone":{"node":..,"speaker":..,"sound":..}}.
        var testToneWrapper = new TestToneDataWrapper { Data = testTone };

        return new BnrLink<EmptyBody>(TestTonePath)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            .UsePut(testToneWrapper)
            .UnwrapResponse(true)
            .Build();
    }

    public BnrRequest<SoundWallNodesResponse> GetNumberOfNodesRequest()
    {
        return new BnrLink<SoundWallNodesResponse>(NumberOfNodesPath)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            .UseGet()
            .UnwrapResponse()
            .Build();
    }
}
