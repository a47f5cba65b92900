/*
 * Provides the current time in UTC and local form through an interface.
 */
using System;

namespace OneApp.Core.Interfaces;

public interface ISystemClock
{
    DateTime UtcNow { get; }
    DateTime Now { get; }
}
