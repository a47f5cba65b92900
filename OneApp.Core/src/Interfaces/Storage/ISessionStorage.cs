/*
 * Contract for values kept during a session: the device token, recent searches stored per search
 * type, the selected product's serial number, the lock screen and local music switches, a
 * string-to-int remote index map, and a run counter that is incremented and read.
 */
using OneApp.Core.Models.Enums;

namespace OneApp.Core.Interfaces.Storage;

/// <summary>
///   Store and retrieve data needed during a app session
/// </summary>
public interface ISessionStorage
{
  void SetDeviceToken(string token);

  string GetDeviceToken();

  void AddRecentSearch(string searchQuery, SearchType searchType);

  IEnumerable<string> GetRecentSearches(SearchType searchType);

  void ClearRecentSearches(SearchType searchType);

  void SetSelectedProductSerial(string serialNumber);

  string GetSelectedProductSerial();

  bool GetLockScreenControlsEnabled();

  void SetLockScreenControlsEnabled(bool enabled);

  void SetLocalMusicEnabled(bool enabled);

  bool GetLocalMusicEnabled();

  void SetRemoteIndexDictionary(Dictionary<string, int> index);

  Dictionary<string, int> GetRemoteIndexDictionary();

  void IncrementRunCount();

  int GetRunCount();
}
