namespace OneApp.Cloud.Models.DTO.Mobile;

/// <summary>
/// The phone and app that signed in, as sent to api/v1/user/account/mobile.
/// </summary>
public class AccountMobileInfoDto
{
    public string InstallationId { get; set; }

    public string MobileType { get; set; }

    public string AppVersion { get; set; }

    public string AppBuild { get; set; }

    public string OSVersion { get; set; }

    public string Language { get; set; }
}
