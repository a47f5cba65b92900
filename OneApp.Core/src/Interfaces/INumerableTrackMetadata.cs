/*
 * Track metadata exposing a single integer track number.
 */
namespace OneApp.Core.Interfaces;

public interface INumerableTrackMetadata
{
    int TrackNumber { get; }

}
