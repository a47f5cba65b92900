namespace OneApp.RouteRegistration;

/// <summary>
/// Describes the route of a page's view model: the archetype model it is built on, its parameter
/// template and the parameter keys the page needs. The route itself is pushed by NavigationService.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RouteRegistrationAttribute : Attribute
{
    public Type TemplateType { get; set; }

    public string Template { get; set; }

    public string[] RequiredParameters { get; set; }
}
