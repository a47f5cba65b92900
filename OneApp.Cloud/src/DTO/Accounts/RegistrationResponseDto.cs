namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The reply to an account creation.
/// </summary>
public class RegistrationResponseDto
{
    public string UserId { get; set; }

    public bool? IsActivationRequired { get; set; }
}
