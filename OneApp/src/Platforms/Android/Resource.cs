using _Microsoft.Android.Resource.Designer;

namespace OneApp.Platforms.Android;

/// <summary>
/// Alias class exposing the Android resource identifiers under the OneApp.Platforms.Android namespace.
/// </summary>
public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
}
