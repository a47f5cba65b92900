// Stand-in for CommunityToolkit.Maui (not served): the app imports this namespace but uses nothing
// from it; this empty type only makes the namespace exist.
namespace CommunityToolkit.Maui.Core.Primitives;

internal static class NamespaceMarker
{
}
