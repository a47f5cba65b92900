/*
 * Internal contract for a link that exposes its request path.
 */
namespace OneApp.Dratedex.Api.Core;

internal interface IBnrLink {
	string Path { get; }
}
