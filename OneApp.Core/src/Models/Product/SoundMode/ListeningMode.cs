/*
 * Mutable listening mode built through a primary constructor whose defaults give id -1, Default
 * origin and Standalone role. The Set methods return the same instance, so calls can be chained
 * after construction.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces.Product.SoundMode;

namespace OneApp.Core.Models.Product.SoundMode;

public class ListeningMode(
    string name,
    int id = -1,
    ListeningModeOrigin origin = ListeningModeOrigin.Default,
    ListeningModeRole role = ListeningModeRole.Standalone,
    List<ListeningModeTrigger>? triggers = null)
{
    /// <summary>
    /// Stays -1 unless the caller passes an id; SetId can replace it later.
    /// </summary>
    public int Id { get; set; } = id;

    public string? LegacyId { get; set; }

    public string? Name { get; set; } = name;
    public ListeningModeRole Role { get; set; } = role;
    public ListeningModeOrigin Origin { get; private set; } = origin;

    public List<IListeningModeSoundFeature> SoundFeatures { get; set; } = [];

    /// <summary>
    /// Has no setter, and a null argument becomes a new empty list, so callers add to this list
    /// rather than replace it.
    /// </summary>
    public List<ListeningModeTrigger> Triggers { get; } = triggers ?? [];

    /// <summary>
    /// False after construction; only SetHasAdvancedPage changes it.
    /// </summary>
    public bool HasAdvancedPage { get; private set; }

    public ListeningMode SetId(int id)
    {
        Id = id;
        return this;
    }

    public ListeningMode SetOrigin(ListeningModeOrigin origin)
    {
        Origin = origin;
        return this;
    }

    public ListeningMode SetHasAdvancedPage(bool advancedPage)
    {
        HasAdvancedPage = advancedPage;
        return this;
    }
}
