// Stand-in for CommunityToolkit.Maui (not served): the builder extension the app's start calls.
// The toolkit's parts used here (converters, behaviors, Expander, extensions) need no registration.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
