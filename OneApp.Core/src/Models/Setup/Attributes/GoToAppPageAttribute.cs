namespace OneApp.Core.Models.Setup.Attributes;

/// <summary>
/// Marks a setup page model with the app page it shows and the page that follows it.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class GoToAppPageAttribute : Attribute
{
    public GoToAppPageAttribute(AppPage page, AppPage nextPage)
    {
        Page = page;
        NextPage = nextPage;
    }

    public AppPage Page { get; }

    public AppPage NextPage { get; }
}
