/*
 * Introduction sheet media kinds, valued 0 to 3.
 */
namespace OneApp.Core.Models.Sheets;

public enum IntroductionSheetMediaType
{
    Video,
    Image,
    StreamingImage,
    StreamingVideo
}
