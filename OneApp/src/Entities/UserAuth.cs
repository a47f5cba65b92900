/*
 * SQLite row for one signed-in user's identity and tokens; DBAccess.InitTables creates its table.
 * SQLite assigns UserAuthID on insert, and token expirations are stored as long tick counts, as
 * the login responses deliver them.
 */
using System;
using SQLite;

namespace OneApp.Entities
{
    public class UserAuth
    {
        [PrimaryKey, AutoIncrement]
        public int UserAuthID { get; set; }

        [MaxLength(50)]
        public string LoginID { get; set; }

        [MaxLength(50)]
        public string CustomerAlias { get; set; }

        [MaxLength(150)]
        public string UserDisplayName { get; set; }

        [MaxLength(500)]
        public string AccessToken { get; set; }

        public long AccessTokenExpirationTicks { get; set; }

        [MaxLength(300)]
        public string RefreshToken { get; set; }

        public long RefreshTokenExpirationTicks { get; set; }

        [MaxLength(10)]
        public DateTime ModifiedOn { get; set; }

        public DateTime CreatedOn { get; set; }
    }
}
