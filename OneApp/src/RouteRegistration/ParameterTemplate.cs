namespace OneApp.RouteRegistration;

/// <summary>
/// How a route takes its parameters; In: the values are handed in when the page is opened.
/// </summary>
public enum ParameterTemplate
{
    In,
}
