/*
 * Keeps one shared, encrypted SQLite connection to a file in the app data directory, keyed by
 * random text held in secure storage. GetConnection opens it on the first call and returns the
 * same connection afterwards; InitTables then creates the tables.
 */
using OneApp.Entities;
using OneApp.Interfaces.Platform;
using SQLite;
using static System.Convert;
using System.IO;
using System.Security.Cryptography;

namespace OneApp.Globals
{
    public static class DBAccess
    {
        private static SQLiteConnection conn;
        private const string DB_FILENAME = "OneApp.db3";
        private const string DB_PassKey = "DB_PassKey ";

        public static SQLiteConnection GetConnection(IXamarinEssentialsAPI essentialsAPI)
        {
            if (conn == null)
            {
                var dbPath = Path.Combine(essentialsAPI.GetAppDataDirectory(), DB_FILENAME);
                conn = CreateNewConnection(essentialsAPI, dbPath);
            }

            return conn;
        }

        private static SQLiteConnection CreateNewConnection(IXamarinEssentialsAPI essentialsAPI, string dbPath)
        {
            var sqliteKey = DBAccessHelper.GetDbAccessKey(essentialsAPI);
            // true stores DateTime values as ticks, the key encrypts the file, and FullMutex
            // serializes use of the single connection across threads.
            return new SQLiteConnection(new SQLiteConnectionString(dbPath, SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.ReadWrite, true, sqliteKey));
        }

        public static void InitTables(SQLiteConnection conn)
        {
            conn.CreateTable<UserAuth>();
        }

        private static class DBAccessHelper
        {
            public static string GetDbAccessKey(IXamarinEssentialsAPI essentialsAPI)
            {

                // Waits on the task to read synchronously. When no key exists yet, a new one is
                // generated and saved, so later launches reopen the file with that key.
                var sqliteKey = essentialsAPI.GetValueFromSecureStorage(DB_PassKey).Result;

                if (string.IsNullOrEmpty(sqliteKey))
                {
                    sqliteKey = GenerateRandomKey();

                    essentialsAPI.AddValueToSecureStorage(DB_PassKey, sqliteKey);
                }

                return sqliteKey;
            }

            private static string GenerateRandomKey()
            {
                // 32 cryptographically random bytes become a 44-character Base64 string.
                var bytes = new byte[32];

                using (var cryptoServiceProvider = new RNGCryptoServiceProvider())
                {
                    cryptoServiceProvider.GetBytes(bytes);
                }

                return ToBase64String(bytes);
            }
        }
    }
}
