/*
 * Contract for storing typed values as keyed preferences or in named files, each with save, load
 * and delete; preference loads take a default value, and file loads work only with reference
 * types.
 */
namespace OneApp.Core.Interfaces.Storage;

/// <summary>
///   Store or retrieve data
/// </summary>
public interface IStorageService
{
  void SavePreference<T>(string key, T value);

  T LoadPreference<T>(string key, T defaultValue = default);

  bool DeletePreference(string key);

  void SaveInFile<T>(string fileName, T value);

  T LoadFromFile<T>(string fileName) where T : class;

  bool DeleteFile(string fileName);

  T LoadAndDeserializePreference<T>(string key, T defaultValue = default);

  void SerializeAndSavePreference<T>(string key, T value);
}
