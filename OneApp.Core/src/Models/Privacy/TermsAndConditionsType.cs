namespace OneApp.Core.Models.Privacy;

/// <summary>
/// The kind of terms a user accepts; the app names the type but uses none of its members.
/// </summary>
public enum TermsAndConditionsType
{
}
