namespace OneApp.Controls.Common;

/// <summary>
/// Collection helpers of the controls; callers name it only through a using alias that keeps it
/// apart from the other CollectionExtensions classes, and call no member of it.
/// </summary>
public static class CollectionExtension
{
}
