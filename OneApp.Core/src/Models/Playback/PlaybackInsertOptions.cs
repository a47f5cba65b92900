/*
 * Queue insertion modes 0 to 2; the PlayQueue names alias the three base values.
 */
namespace OneApp.Core.Models.Playback
{
    public enum PlaybackInsertOptions
    {
        PlayNow, 
        PlayNext, 
        InsertLast,
        PlayQueueNow = PlayNow,
        PlayQueueNext = PlayNext,
        PlayQueueLast = InsertLast
    }
}
