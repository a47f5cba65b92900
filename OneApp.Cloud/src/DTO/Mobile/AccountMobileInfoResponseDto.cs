namespace OneApp.Cloud.DTO.Mobile;

/// <summary>
/// The cloud's answer to registering the app's sign-in (api/v1/user/account/mobile).
/// </summary>
public class AccountMobileInfoResponseDto
{
    public bool? Result { get; set; }

    /// <summary>
    /// Set when support has asked for this phone's app logs; the app then uploads them.
    /// </summary>
    public bool UploadAppLogOnStart { get; set; }
}
