/*
 * Holds a shared threshold constant for big-title visibility in archetype layouts.
 */
namespace OneApp.Layouts.Archetypes;

public static class ArchetypeConstants
{
    public const int BigTitleVisibilityThreshold = 26;
}
