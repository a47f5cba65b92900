/*
 * Public contract for a templated link that exposes its path.
 */
namespace OneApp.Dratedex.Api.Core;

public interface IBnrTemplatedLink {
	string Path { get; }
}
