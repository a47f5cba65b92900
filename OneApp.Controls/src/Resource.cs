using _Microsoft.Android.Resource.Designer;

namespace OneApp.Controls;

/// <summary>
/// Alias class exposing the Android resource identifiers under the OneApp.Controls namespace.
/// </summary>
public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
	//This class does nothing. it's just an alias to make the Android resources available
}
