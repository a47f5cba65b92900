namespace OneApp.Core.Models.Enums;

/// <summary>
/// Where new content goes in the play queue: now, next or last.
/// </summary>
public enum ContentPlaybackActionTypeEnum
{
  InsertAsPlayNow,
  InsertAsPlayNext,
  InsertAsPlayLast,
  AfterCurrent,
  AfterQueue,
  Last,
  LastTrack,
  Next,
  NextTrack,
  NowPlaying,
  OptionalTrack,
  PlayGeneralContent,
  PlayNextInQueue,
  PlayNow
}
