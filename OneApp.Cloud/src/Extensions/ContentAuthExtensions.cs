/*
 * Converts an access-token DTO into the core token model, and core credential settings into their
 * DTO. A null input gives null in both directions. The token's error value is carried across by
 * name, and an error that cannot be matched becomes null rather than throwing.
 */
using OneApp.Core.Models.Media;
using System;
using OneApp.Cloud.DTO.Media;

namespace OneApp.Cloud.Extensions;

internal static class ContentAuthExtensions
{
    public static TidalAccessToken? Convert(this TidalAccessTokenDto? accessTokenDto)
    {
        if (accessTokenDto == null)
        {
            return null;
        }

        TidalAccessTokenErrorsEnum? error = default;

        if (accessTokenDto.Error != null)
        {
            // The error is turned into a string and parsed by enum member name, which is
            // case-sensitive here; numeric strings also parse. A text that fails to parse leaves
            // Error null.
            if (Enum.TryParse(accessTokenDto.Error.ToString(), out TidalAccessTokenErrorsEnum tokenError))
            {
                error = tokenError;
            }
        }

        return new TidalAccessToken
        {
            AccessToken = accessTokenDto.AccessToken,
            CountryCode = accessTokenDto.CountryCode,
            Error = error,
            Expiration = accessTokenDto.Expiration,
            UserId = accessTokenDto.UserId
        };
    }

    public static TidalCredentialsSettingsDto? Convert(this TidalCredentialsSettings? tidalCredentialsSettings)
    {
        if (tidalCredentialsSettings is null)
        {
            return default;
        }

        // Only the refresh token and the username are carried over.
        return new TidalCredentialsSettingsDto
        {
            RefreshToken = tidalCredentialsSettings.RefreshToken,
            Username = tidalCredentialsSettings.Username
        };
    }
}
