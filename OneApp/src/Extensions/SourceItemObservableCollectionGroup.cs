using System.Collections.ObjectModel;
using OneApp.ViewModels.Product.InfoDetails;

namespace OneApp.Extensions;

/// <summary>
/// A class that represents a group of ObservableCollection for storing SourceItemViewModel objects.
/// </summary>
public class SourceItemObservableCollectionGroup : ObservableCollection<SourceItemViewModel>
{
    /// <summary>
    /// Represents a group of SourceItemObservableCollection.
    /// </summary>
    /// <param name="groupName">The name of the group.</param>
    /// /// <param name="isTVRelated">Wheter or not it is a tv Related group.</param>
    public SourceItemObservableCollectionGroup(string groupName, bool isTVRelated = false)
    {
        // IsFirstGroup is not set here; it stays false until a caller marks the first group.
        GroupName = groupName;
        // The TV flag is fixed at construction unless reassigned through the public setter.
        IsTVRelated = isTVRelated;
    }

    /// <summary>
    /// Gets or sets the name of the group.
    /// </summary>
    public string GroupName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is the first group.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is the first group; otherwise, <c>false</c>.
    /// </value>
    public bool IsFirstGroup { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this source item is TV related or not.
    /// </summary>
    public bool IsTVRelated { get; set; }
}
