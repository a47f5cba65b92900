/*
 * Lists archetype content kinds; Archetype16v9 shares Video's value 3, and List = 7 keeps it from
 * colliding with Video1x1 (4).
 */
namespace OneApp.Core.Extensions;

public enum ArchetypeContentTypes
{
    Image,
    IconImage,
    ContentAwareImage,
    Video,
    Video1x1,
    VideoTypeFixSize,
    Fourbythree,
    Archetype16v9 = Video,
    List = 7,
    Text,
    VideoRectangle,
    VideoSquare
}
