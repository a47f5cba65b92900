/*
 * Persists app data in two stores: JSON files in the user profile folder, and values in the
 * platform preferences store under one named container. File reads, writes and deletes are
 * serialized through a single lock held by this instance. Reads that fail return null or a
 * default, and some failures also delete the file or key. Preferences can be stored as typed
 * values or as JSON text; LoadPreference tries the typed read first and then the JSON form. All
 * JSON uses one set of options: camel-case names, enums as strings, nulls omitted, unknown members
 * skipped, and a Guid converter.
 */
using Microsoft.Maui.Storage;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Services;

public class StorageService : IStorageService {
    public StorageService() {
#pragma warning disable CA1416 // Validate platform compatibility
        _preferences = Preferences.Default;
#pragma warning restore CA1416

        // Skipping unmapped members lets JSON that was saved with extra properties still load into
        // a type that lacks them.
        _options = new JsonSerializerOptions {
            UnmappedMemberHandling = JsonUnmappedMemberHandling.Skip,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        _options.Converters.Add(new JsonStringEnumConverter());
        _options.Converters.Add(new GuidJsonConverter());

        _logger.Debug(() => $"Path to storage is {GetFolderPath()}");
    }

    /// <summary>
    /// Returns true only when the file existed and was deleted; a missing file or any exception
    /// during the delete returns false.
    /// </summary>
    public bool DeleteFile(string fileName) {
        if (string.IsNullOrEmpty(fileName)) {
            throw new ArgumentException("Argument cannot be null or empty");
        }

        var path = Path.Combine(GetFolderPath(), fileName);

        try {
            // The lock is held until the method returns, so file deletes, loads and saves on this
            // instance never overlap.
            using var scope = _fileLock.EnterScope();

            if (File.Exists(path)) {
                File.Delete(path);
                return true;
            }
        } catch {
            // ignore
        }

        return false;
    }

    /// <summary>
    /// Returns false when the key is absent from the named container, without touching the store.
    /// </summary>
    public bool DeletePreference(string key) {
        if (KeyExists(key)) {
#pragma warning disable CA1416 // Validate platform compatibility
            _preferences.Remove(key, DictionaryName);
#pragma warning restore CA1416
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null when the file is missing, and a zero-length file is deleted and also yields
    /// null. InvalidOperationException, NotSupportedException and JsonException return null but
    /// keep the file; any other exception deletes it.
    /// </summary>
    public T? LoadFromFile<T>(string fileName) where T : class {
        if (string.IsNullOrEmpty(fileName)) {
            throw new ArgumentException("Argument cannot be null or empty");
        }

        var path = Path.Combine(GetFolderPath(), fileName);

        try {
            using var scope = _fileLock.EnterScope();

            if (!File.Exists(path)) {
                return default(T);
            }

            var fileInfo = new FileInfo(path);

            if (fileInfo.Length == 0) {
                File.Delete(path);
                return default(T);
            }

            using var fileStream = File.OpenRead(path);
            return JsonSerializer.Deserialize<T>(fileStream, _options);
        } catch (InvalidOperationException) {
        } catch (NotSupportedException) {
        } catch (JsonException) {
        } catch (Exception) {
            // The try block's lock scope is already disposed when this catch runs, so DeleteFile
            // takes the lock afresh.
            DeleteFile(fileName);
        }

        return null;
    }

    /// <summary>
    /// For T = bool, defaultValue can never be null, so a successful typed read is returned as is
    /// and no JSON fallback happens.
    /// </summary>
    public T? LoadPreference<T>(string key, T? defaultValue = default) {
        if (string.IsNullOrEmpty(key)) {
            throw new ArgumentException("Argument cannot be null or empty", nameof(key));
        }

        try {
            if (KeyExists(key)) {
                // A null result, or a type the store cannot read directly (a list, for one), falls
                // back to reading the stored value as a JSON string, which is how
                // SerializeAndSavePreference stores it.
                var readDirectly = true;
                try {
                    defaultValue = _preferences.Get<T?>(key, defaultValue, DictionaryName);
                } catch (Exception) {
                    readDirectly = false;
                }

                if (!readDirectly || defaultValue == null) {
                    var json = _preferences.Get(key, string.Empty, DictionaryName);
                    return JsonSerializer.Deserialize<T>(json, _options);
                }
            }
        } catch (Exception) {
            // Any exception, including malformed JSON in the fallback, removes the key so the next
            // load returns the default; this call returns defaultValue as it stood, which is null
            // if the typed read had returned null.
            DeletePreference(key);
        }

        return defaultValue;
    }

    /// <summary>
    /// Always reads the stored value as JSON text, matching SerializeAndSavePreference. A missing
    /// key returns defaultValue, and a parse failure deletes the key and also returns defaultValue.
    /// </summary>
    public T? LoadAndDeserializePreference<T>(string key, T? defaultValue = default) {
        if (string.IsNullOrEmpty(key)) {
            throw new ArgumentException("Argument cannot be null or empty", nameof(key));
        }

        try {
            if (KeyExists(key)) {
                var json = _preferences.Get(key, string.Empty, DictionaryName);
                return JsonSerializer.Deserialize<T>(json, _options);
            }
        } catch (Exception) {
            DeletePreference(key);
        }

        return defaultValue;
    }

    /// <summary>
    /// Overwrites the whole file (append is false) with the JSON followed by a newline. Any
    /// exception is swallowed after Debugger.Break, so callers see no error from a failed save.
    /// </summary>
    public void SaveInFile<T>(string fileName, T value) {
        if (string.IsNullOrEmpty(fileName)) {
            throw new ArgumentException("Argument cannot be null or empty");
        }

        var path = Path.Combine(GetFolderPath(), fileName);

        try {
            using var scope = _fileLock.EnterScope();

            using var sw = new StreamWriter(path, false);
            var jsonString = JsonSerializer.Serialize(value, _options);
            sw.WriteLine(jsonString);
        } catch (Exception) {
            Debugger.Break();
        }
    }

    /// <summary>
    /// The value goes straight to the platform store, so T must be a type that store accepts; other
    /// types belong in SerializeAndSavePreference.
    /// </summary>
    public void SavePreference<T>(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            throw new ArgumentException("Argument cannot be null or empty");
        }

        _preferences.Set(key, value, DictionaryName);
    }

    public void SerializeAndSavePreference<T>(string key, T value) {
        if (string.IsNullOrEmpty(key)) {
            throw new ArgumentException("Argument cannot be null or empty");
        }

        // Storing JSON text lets both LoadAndDeserializePreference and the fallback in
        // LoadPreference parse it back.
        var json = JsonSerializer.Serialize(value, _options);

        _preferences.Set(key, json, DictionaryName);
    }

    private readonly JsonSerializerOptions _options;
    private readonly Lock _fileLock = new();
    private readonly IPreferences _preferences;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StorageService));
    /// <summary>
    /// Every preferences call passes this container name, which keeps these keys apart from
    /// preferences stored without it.
    /// </summary>
    private const string DictionaryName = "MobileStorage";

    private string GetFolderPath() {
        return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    }

    private bool KeyExists(string key) {
        return _preferences.ContainsKey(key, DictionaryName);
    }
}
