/*
 * Where content goes in the play queue: play now, play next or play last. Every other member is an
 * alias of one of these three values, 0, 1 and 2.
 */
namespace OneApp.Core.Models.Enums;

public enum ContentPlaybackActionTypeEnum
{
  InsertAsPlayNow,
  InsertAsPlayNext,
  InsertAsPlayLast,
  NextTrack = InsertAsPlayNow,
  PlayNow = InsertAsPlayNow,
  NowPlaying = InsertAsPlayNow,
  PlayGeneralContent = InsertAsPlayNow,
  OptionalTrack = InsertAsPlayNext,
  AfterCurrent = InsertAsPlayNext,
  Next = InsertAsPlayNext,
  PlayNextInQueue = InsertAsPlayNext,
  LastTrack = InsertAsPlayLast,
  AfterQueue = InsertAsPlayLast,
  Last = InsertAsPlayLast
}
