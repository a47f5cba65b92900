// Stand-in for CommunityToolkit.Maui.MediaElement (not served): the builder extension the app's start
// calls. The stand-in player has no platform handler, so there is nothing to register.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

public static class MediaElementAppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
}
