namespace OneApp.Core.Models.Product.Source;

/// <summary>
/// Tv is fixed at 1 and None is zero, so Music is 2 and Both is 3.
/// </summary>
public enum RemoteListSelection
{
    /// <summary>
    /// No selection exists
    /// </summary>
    None,
    /// <summary>
    /// Remote is mapped to TV commands.
    /// </summary>
    Tv = 1,
    /// <summary>
    /// Remote is mapped to music commands.
    /// </summary>
    Music,
    /// <summary>
    /// Remote is mapped to TV and music commands.
    /// </summary>
    Both,
    Empty,
    RemoveFromBothLists,
    SetAsBothRemotes,
    SetAsRemoteOne,
    SetAsRemoteTwo,
    /// <summary>
    /// Taken off the remote's lists (the Mozart source manager disables the item for it).
    /// </summary>
    first = Empty
}
