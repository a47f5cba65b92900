namespace OneApp.Core.Interfaces.Setup;

/// <summary>
/// A named node in a tree of setup entities; Entities holds its children.
/// </summary>
public interface ISetupEntityDescriptor
{
  /// <summary>
  ///   Name of the entity.
  /// </summary>
  string Name { get; }

  /// <summary>
  ///   List of entities.
  /// </summary>
  IEnumerable<ISetupEntityDescriptor> Entities { get; }
}
