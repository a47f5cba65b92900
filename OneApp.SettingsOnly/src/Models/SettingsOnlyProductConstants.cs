/*
 * Holds the fixed strings for talking to a settings-only product over HTTP. These are URL format
 * strings in which {0} takes the device host and some also take a {1} query value. It also holds
 * markers used when building form posts and reading network lists.
 */
namespace OneApp.SettingsOnly.Models;
public static class SettingsOnlyProductConstants
{
    public const string PostRegistrationUrlFormat = "http://{0}/goform/formPostRegister220Message";
    public const string GetInformationUrlFormat = "http://{0}/1000/Bo_showresults_221.asp?ignoreMe={1}";
    public const string StartNetworkSearchUrlFormat = "http://{0}/1000/wrapper_search_wireless_networks.asp?ignoreMe={1}";
    public const string GetNetworkListUrlFormat = "http://{0}/1000/wrapper_networks_list.asp?ignoreMe={1}";
    public const string GetNetworkListProfilesUrlFormat = "http://{0}/1000/wrapper_networks_list_profiles.asp?ignoreMe={1}";
    public const string ConfigureWifiUrlFormat = "http://{0}/goform/formHandlerConfigureProfileSettings";
    public const string SetFriendlyNameUrlFormat = "http://{0}/goform/formHandlerConfigureDMPName";
    public const string ConfigureOrGetWifiRefererUrlFormat = "http://{0}/1000/Bo_network_settings.asp";
    public const string SetFriendlyNameRefererUrlFormat = "http://{0}/1000/Bo_status_info.asp";
    public const string RefererUrlFormat = "http://{0}/1000/Bo_left.asp";
    public const string OriginUrlFormat = "http://{0}";

    /// <summary>
    /// Separates the parts of multipart form-data bodies. It must match the boundary declared in
    /// the request's content type.
    /// </summary>
    public const string FormDataBoundary = "----------------------------34303110730191";
    public const string NetworkListSeparator = "zirgtspghwq";
    public const string SsidGroup = "ssid";
    public const string EncryptionGroup = "encryption";
}
