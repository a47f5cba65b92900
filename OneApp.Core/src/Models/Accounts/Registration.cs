namespace OneApp.Core.Models.Accounts;

public class Registration
{
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Password { get; set; }
    public string PasswordRepeated { get; set; }
    public string Language { get; set; }
    public string CountryCode { get; set; }
    public string DateOfBirth { get; set; }
    public string Gender { get; set; }
    public int? BirthYear { get; set; }
    public bool OptInEmailMarketing { get; set; }
    public bool ProactiveSupport { get; set; }
    public string FullName { get; set; }
    public bool AcceptedMainlandChinaBelletroProcessingPolicy { get; set; }
    public bool AcceptedMainlandChinaOverseasTransferAndStoragePolicy { get; set; }
}
