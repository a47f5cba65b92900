using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Info;
using OneApp.Dratedex.Api.Device.Profiles.Credential;
using OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;
using OneApp.Dratedex.Api.Device.Profiles.FactoryReset;
using OneApp.Dratedex.Api.Device.Profiles.LogReporting;
using OneApp.Dratedex.Api.Device.Profiles.Module;
using OneApp.Dratedex.Api.Device.Profiles.Network;
using OneApp.Dratedex.Api.Device.Profiles.Power;
using OneApp.Dratedex.Api.Device.Profiles.Region;
using OneApp.Dratedex.Api.Device.Profiles.RemoteControl;
using OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;
using OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;

namespace OneApp.Dratedex.Api.Device;

/// <summary>
/// The product's device service ("RalvinexDevice/"): each profile is read whole from
/// "{service path}{profile name}", and its sections carry the links that change them.
/// </summary>
public class DeviceApi
{
    public const string ServiceName = "RalvinexDevice";

    private readonly BnrProtocolApi _protocolApi;
    private readonly string _servicePath;

    public DeviceApi(BnrProtocolApi protocolApi, string servicePath)
    {
        _protocolApi = protocolApi;
        _servicePath = servicePath;
    }

    public BnrRequest<PowerManagementProfile> GetPowerManagementProfile() => GetProfile<PowerManagementProfile>("powerManagementProfile");

    public BnrRequest<TermsAndConditionsProfile> GetTermsAndConditionsProfile() => GetProfile<TermsAndConditionsProfile>("termsAndConditionsProfile");

    public BnrRequest<FactoryResetProfile> GetFactoryResetProfile() => GetProfile<FactoryResetProfile>("factoryResetProfile");

    public BnrRequest<RegionalSettingsProfile> GetRegionalSettingsProfile() => GetProfile<RegionalSettingsProfile>("regionalSettingsProfile");

    public BnrRequest<RemoteControlPairingProfile> GetRemoteControlPairingProfile() => GetProfile<RemoteControlPairingProfile>("remoteControlPairingProfile");

    public BnrRequest<LogReportingProfile> GetLogReportingProfile() => GetProfile<LogReportingProfile>("logReportingProfile");

    public BnrRequest<ModulesInformationProfile> GetModulesInformationProfile() => GetProfile<ModulesInformationProfile>("modulesInformationProfile");

    public BnrRequest<NetworkSettingsProfile> GetNetworkSettingsProfile() => GetProfile<NetworkSettingsProfile>("networkSettingsProfile");

    public BnrRequest<SoftwareUpdateProfile> GetSoftwareUpdateProfile() => GetProfile<SoftwareUpdateProfile>("softwareUpdateProfile");

    public BnrRequest<CredentialProfile> GetCredentialsProfile() => GetProfile<CredentialProfile>("credentialProfile");

    /// <summary>
    /// One platform of the credential profile (path derived from the profile's member names).
    /// </summary>
    public BnrRequest<Deezer> GetDeezerCredentials() => GetProfile<Deezer>("credentialProfile/deezer");

    public BnrRequest<RalvinexCloud> GetRalvinexCloudCredentials() => GetProfile<RalvinexCloud>("credentialProfile/ralvinexCloud");

    public BnrRequest<Device> BuildDeviceRequest() => GetProfile<Device>("device");

    public BnrRequest<DevicePeripherals> BuildDevicePeripheralsRequest() => GetProfile<DevicePeripherals>("device/peripherals");

    /// <summary>
    /// Sends the new name to "{service path}device/productFriendlyName".
    /// </summary>
    public BnrRequest<Device> BuildModifyFriendlyNameRequest(string friendlyName)
    {
        var body = new Wrapper<DeviceFriendlyName>(new DeviceFriendlyName { ProductFriendlyName = friendlyName }, "productFriendlyName");
        return new BnrLink<Device>("device/productFriendlyName")
            .BindParentContext(_protocolApi, "/" + _servicePath)
            .GetRequestBuilder()
            .UsePut(body)
            .UnwrapResponse(false)
            .Build();
    }

    public override string ToString()
    {
        return _protocolApi?.ToString() ?? "?";
    }

    private BnrRequest<T> GetProfile<T>(string profilePath) where T : IBnrObject
    {
        return new BnrLink<T>(profilePath)
            .BindParentContext(_protocolApi, "/" + _servicePath)
            .GetRequestBuilder()
            .UseGet()
            .UnwrapResponse(false)
            .Build();
    }
}
