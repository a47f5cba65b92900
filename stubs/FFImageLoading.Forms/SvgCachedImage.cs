// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage (package FFImageLoading.Svg.Forms): the
// SVG image view holds its source (e.g. "clock_in.svg"); nothing is drawn here.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
