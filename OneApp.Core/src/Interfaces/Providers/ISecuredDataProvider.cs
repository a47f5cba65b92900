/*
 * Contract for saving, loading and deleting typed values by string key.
 */
namespace OneApp.Core.Interfaces.Providers;

public interface ISecuredDataProvider
{
  void Save<T>(string key, T data);

  void Delete(string key);

  T Load<T>(string key);
}
