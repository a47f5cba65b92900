/*
 * Immutable id and name pair for a speaker group.
 */
namespace OneApp.Core.Models.Product.ListeningPosition;

public class SpeakerGroupSimpleItem
{
    public SpeakerGroupSimpleItem(string id, string name)
    {
        Id = id;
        Name = name;
    }

    public string Id { get; }

    public string Name { get; }
}
