using System.Text.RegularExpressions;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Product;
using OneApp.Managers;
using OneApp.Strings;

namespace OneApp.Helpers;

/// <summary>
/// Checks of user input in forms. The Validate methods return the error text to show, or null
/// when the input is acceptable.
/// </summary>
public static class Validator
{
    private const int MinimumPasswordLength = 8;

    private static readonly Regex EmailRegex = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

    public static bool IsValidEmail(string? email)
    {
        return !string.IsNullOrWhiteSpace(email) && EmailRegex.IsMatch(email);
    }

    public static string? ValidateInputTextIsEmpty(string? text, string fieldName)
    {
        return string.IsNullOrWhiteSpace(text) ? $"{fieldName} {FeatureResources.InputTextFieldNotFilledPostFix}" : null;
    }

    /// <summary>
    /// An empty email gives the not-filled text for <paramref name="fieldName"/> when one is given,
    /// any other unacceptable email the invalid-address text.
    /// </summary>
    public static string? ValidateInputTextEmailIsAcceptable(string? email, string? fieldName = null)
    {
        if (string.IsNullOrWhiteSpace(email) && !string.IsNullOrEmpty(fieldName))
        {
            return ValidateInputTextIsEmpty(email, fieldName);
        }

        return IsValidEmail(email?.Trim()) ? null : FeatureResources.ValidationInvalidEmailAddress;
    }

    public static string? ValidatePasswordLength(string? password)
    {
        return (password?.Length ?? 0) < MinimumPasswordLength ? FeatureResources.InputTextFieldPasswordTooShort : null;
    }

    public static string? ValidateCharacterLength(string? text, int maximumLength)
    {
        return (text?.Length ?? 0) > maximumLength ? FeatureResources.InputTextFieldMaxCharactersReached : null;
    }

    /// <summary>
    /// A product name may not be longer than the product type allows; without a product type the
    /// length is not limited.
    /// </summary>
    public static string? ValidateProductNameLength(string? name, ProductType? productType)
    {
        var maximumLength = productType?.Capabilities?.PortableAudioCapabilities?.MaxNameLength;
        return maximumLength != null && (name?.Length ?? 0) > maximumLength ? FeatureResources.ProductsRenameErrorTooLong : null;
    }

    public static ValidationResult ValidateRegistrationDto(Registration registration)
    {
        string? message = !IsValidEmail(registration.Email?.Trim()) ? FeatureResources.RegisterValidationErrorEmail
            : string.IsNullOrWhiteSpace(registration.FirstName) ? FeatureResources.RegisterValidationErrorFirstName
            : ValidatePasswordLength(registration.Password) != null ? FeatureResources.RegisterValidationErrorPassword
            : registration.PasswordRepeated != null && registration.PasswordRepeated != registration.Password ? FeatureResources.RegisterValidationErrorRepeatPassword
            : null;

        return new ValidationResult { IsValid = message == null, Message = message ?? string.Empty };
    }
}
