/*
 * Picks the result of a not-modified answer: null or cached data.
 */
namespace OneApp.Cloud.Http.Execution.Strategies
{
    public enum NotModifiedBehaviour
    {
        ReturnsNull,
        ReturnsCachedData
    }
}
