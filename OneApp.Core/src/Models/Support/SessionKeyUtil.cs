using System;

namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Creates a random session key of 32 hex digits without hyphens.
    /// </summary>
    public static class SessionKeyUtil
    {
        public static string BuildSessionKey() => Guid.NewGuid().ToString("N");
    }
}
