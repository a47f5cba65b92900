namespace OneApp.Core.Extensions;

/// <summary>
/// Imported statically by a developer page; the sequence helpers it calls (ForEach) are in
/// OneApp.Utilities.Extensions.CollectionExtensions.
/// </summary>
public static class EnumerableExtensions
{
}
