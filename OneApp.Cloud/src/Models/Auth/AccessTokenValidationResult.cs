/*
 * Token check outcome; FailedToDetermine keeps an undecided check apart from Invalid.
 */
namespace OneApp.Cloud.Models.Auth
{
    public enum AccessTokenValidationResult
    {
        Unknown,

        Valid,

        Invalid,

        FailedToDetermine
    }
}
