namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// Interface which wraps the Bonjour classes for unit testing.
    /// </summary>
    public interface IBonjourService
    {
        /// <summary>
        /// Name the service was published under.
        /// </summary>
        string ServiceName { get; }
    }
}
