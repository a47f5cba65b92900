/*
 * Immutable pair of a service name and its path.
 */
namespace OneApp.Dratedex.Api.Common;

public class Service(string name, string path)
{
    public string Name { get; } = name;
    public string Path { get; } = path;
}
