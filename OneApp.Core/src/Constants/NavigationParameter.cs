namespace OneApp.Core.Constants;

/// <summary>
/// Keys under which navigation passes values to the page it opens; each page reads its value under
/// the same key.
/// </summary>
public static class NavigationParameter
{
    public const string ParameterKey = "ParameterKey";

    public const string JabberIdParameterKey = "JabberIdParameterKey";

    public const string ListArchetypeTypeParameterKey = "ListArchetypeTypeParameterKey";

    public const string ProductTypeKey = "ProductTypeKey";

    public const string ProductTypeNameKey = "ProductTypeNameKey";

    public const string AssetColorIdKey = "AssetColorIdKey";
}
