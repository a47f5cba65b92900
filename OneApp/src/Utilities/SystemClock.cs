using System;
using OneApp.Core.Interfaces;

namespace OneApp.Utilities
{
    /// <summary>
    /// Passes through the system's current UTC and local times behind ISystemClock.
    /// </summary>
    public class SystemClock : ISystemClock
    {
        public DateTime UtcNow => DateTime.UtcNow;

        public DateTime Now => DateTime.Now;
    }
}
