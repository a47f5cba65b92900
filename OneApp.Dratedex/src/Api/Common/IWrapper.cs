namespace OneApp.Dratedex.Api.Common;

/// <summary>
/// Lets a caller get at an inner object together with the JSON key it is stored under.
/// </summary>
public interface IWrapper {

	/// <summary>
	/// get the wrapped object, should be used with the KeyName and a type when needed
	/// </summary>
	object WrappedObject { get; }

	/// <summary>
	/// get the json KeyName for the Wrapped object
	/// </summary>
	string KeyName { get; }
}
