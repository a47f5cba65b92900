/*
 * Speaker group identity set once through init properties. IsDeletable is nullable: the
 * parameterless constructor leaves it null, while the other constructor sets false unless told
 * otherwise.
 */
namespace OneApp.Core.Models.Product.ListeningPosition;


public class SpeakerGroupInfo
{
    public SpeakerGroupInfo()
    {

    }

    public SpeakerGroupInfo(string id, string friendlyName, bool isDeleteable = false)
    {
        Id = id;
        FriendlyName = friendlyName;
        IsDeletable = isDeleteable;
    }

    public string Id { get; init; }

    public string FriendlyName { get; init; }

    public bool? IsDeletable { get; init; }
}
