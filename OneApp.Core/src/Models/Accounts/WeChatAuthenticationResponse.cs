namespace OneApp.Core.Models.Accounts;

public class WeChatAuthenticationResponse
{
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
    public int ExpiresIn { get; set; }
    public string Scope { get; set; }
    public string OpenId { get; set; }
    public string UnionId { get; set; }
    public int ErrorCode { get; set; }
    public string ErrorMessage { get; set; }
}
