namespace OneApp.Core.Models.Privacy;

/// <summary>
/// Whether a user accepted the terms; the app names the type but uses none of its members.
/// </summary>
public enum TermsAndConditionsStatus
{
}
