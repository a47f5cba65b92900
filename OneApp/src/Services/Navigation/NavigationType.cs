using System;

namespace OneApp.Services.Navigation;

/// <summary>
/// Flags can be combined, so every member is a distinct power of two; for example ClearHistory |
/// SkipAnimation is 3.
/// </summary>
[Flags]
public enum NavigationType
{
    Normal = 0,
    ClearHistory = 1,
    SkipAnimation = 2,
    UseRoot = 4,
    ClearTop = 8,
    NoHistory = 16, // Page with no parent in the Navigation Stack, otherwise cannot go back
    FallBackToRoot = 32
}
