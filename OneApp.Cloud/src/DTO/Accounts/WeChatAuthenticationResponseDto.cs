using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// WeChat's reply to the oauth2/access_token call, in WeChat's own field names. A failed call
/// carries only errcode and errmsg.
/// </summary>
public class WeChatAuthenticationResponseDto
{
    [JsonPropertyName("access_token")]
    public string AccessToken { get; set; }

    [JsonPropertyName("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonPropertyName("expires_in")]
    public int ExpiresIn { get; set; }

    [JsonPropertyName("scope")]
    public string Scope { get; set; }

    [JsonPropertyName("openid")]
    public string OpenId { get; set; }

    [JsonPropertyName("unionid")]
    public string UnionId { get; set; }

    [JsonPropertyName("errcode")]
    public int ErrorCode { get; set; }

    [JsonPropertyName("errmsg")]
    public string ErrorMessage { get; set; }
}
