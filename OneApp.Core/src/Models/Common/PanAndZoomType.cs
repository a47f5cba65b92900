/*
 * Pairs a pan offset with a zoom factor, and the constructor replaces both initial defaults.
 */
namespace OneApp.Core.Models.Common;

public class PanAndZoomType
{
    public PanType Pan { get; private set; } = new PanType(0, 0);

    public float Zoom { get; private set; } = 1.0f;

    public PanAndZoomType(PanType pan, float zoom)
    {
        Pan = pan;
        Zoom = zoom;
    }
}
