namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// The TIDAL credentials the account keeps in the cloud.
/// </summary>
internal class TidalCredentialsSettingsDto
{
    public string Username { get; set; }

    public string RefreshToken { get; set; }
}
