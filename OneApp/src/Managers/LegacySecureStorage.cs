/*
 * Reads values that were stored encrypted in a separate preferences store, named after the package
 * with a fixed suffix, and decrypts them with the Android keystore; it can also delete one entry
 * or clear that whole store.
 */
using Microsoft.Maui.Storage;
using System;
using System.Threading;
using OneApp.Logging;
using OneApp.Platforms.Android;

namespace OneApp.Managers
{
    public static class LegacySecureStorage
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("LegacySecureStorage");

        internal static readonly string Alias = Microsoft.Maui.ApplicationModel.AppInfo.PackageName
                                                + ".xamarinessentials";

        public static string Load(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                // Thrown before the try block, so an invalid key reaches the caller instead of
                // being logged.
                throw new ArgumentNullException(nameof(key));
            }
            // A missing entry and a failed decryption both return this empty string, so callers
            // cannot tell them apart.
            var value = string.Empty;
            
            var readLock = new Lock();
            var encData = Preferences.Get(key, default(string), Alias);
            try
            {
                if (!string.IsNullOrEmpty(encData))
                {
                    // Stored values are base64 text; a malformed value throws here and is handled
                    // by the catch below.
                    byte[] encDataBytes = Convert.FromBase64String(encData);

                    using (readLock.EnterScope()) 
                    {
                        var aKS = new AndroidKeyStore(Microsoft.Maui.ApplicationModel.Platform.AppContext, Alias, false);

                        value = aKS.Decrypt(encDataBytes);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged and the empty value is returned.
                _logger.Warn("Failed to get legacy accesstoken: " + e.Message);
            }
            
            return value;
        }
        
        public static bool Remove(string key)
        {
            Preferences.Remove(key, Alias);

            // Always returns true, whatever the key or the store contents.
            return true;
        }

        public static void RemoveAll()
        {
            // Clears only the store named by Alias, leaving other preferences untouched.
            Preferences.Clear(Alias);
        }
    }
}
