namespace OneApp.IoC;

/// <summary>
/// Marks a view model that the container builds; the registration itself is listed in
/// PageModelSetup.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ViewModelRegistrationAttribute : Attribute
{
}
