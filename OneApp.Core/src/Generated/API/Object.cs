namespace OneApp.Core.Generated.API;

/// <summary>
/// The generated API's base object; the app names the type but reads none of its members.
/// </summary>
public class Object
{
}
