namespace OneApp.Core.Models.Enums;

/// <summary>
/// Where new content goes in the play queue: now, next or last.
/// </summary>
public enum ContentPlaybackActionTypeEnum
{
  InsertAsPlayNow,
  InsertAsPlayNext,
  InsertAsPlayLast
}
