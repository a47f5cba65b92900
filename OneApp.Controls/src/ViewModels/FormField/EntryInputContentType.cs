namespace OneApp.Controls.ViewModels.FormField;

/// <summary>
/// Autofill hint an entry gives the platform: what kind of value it asks for.
/// </summary>
public enum EntryInputContentType
{
    EmailAddress,
    Password,
    PersonNamesGivenName,
    PersonNamesFamilyName
}
