/*
 * Names a listening position and links it by id to a speaker group; the stand angle is zero when
 * the constructor is not given one.
 */
namespace OneApp.Core.Models.Product.ListeningPosition;

public class ListeningPositionInfo
{
    public ListeningPositionInfo(string id, string name, string speakerGroupId, int standAngle = 0)
    {
        Id = id;
        Name = name;
        SpeakerGroupId = speakerGroupId;
        StandAngle = standAngle;
    }

    public string Id { get; set; }

    public string Name { get; set; }

    public string SpeakerGroupId { get; set; }

    public int StandAngle { get; set; }
}
