namespace OneApp.Core.Models
{
    using System;
    using System.Text.Json.Serialization;

    using OneApp.Core.Models.Common;

    /// <summary>
    /// Tracks local changes that still need uploading. The pending flag is set only by
    /// RegisterForSynchronization and cleared only through the interface.
    /// </summary>
    public abstract class Updatable<T> : Equatable<T>, IUpdatable<T>
        where T : Equatable<T>
    {
        private bool _serverSynchronizationPending = false;

        [JsonPropertyName(nameof(LastUpdated))]
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// JsonInclude lets the serializer set the private setter, so the pending flag survives a
        /// save and reload.
        /// </summary>
        [JsonPropertyName(nameof(ServerSynchronizationPending))]
        [JsonInclude]
        public bool ServerSynchronizationPending
        {
            get => _serverSynchronizationPending;
            private set => _serverSynchronizationPending = value;
        }

        /// <summary>
        /// Explicit interface implementations keep the sync hooks off the public surface.
        /// </summary>
        void IUpdatable<T>.MergeFromServer(T other) => Merge(other);

        /// <summary>
        /// LastUpdated is left unchanged here, so it keeps the time of the last local edit.
        /// </summary>
        void IUpdatable<T>.SynchronizedToServer() => ServerSynchronizationPending = false;

        /// <summary>
        /// Marks the current object as dirty. Use this whenever the object has been modified locally and need to be synchronized with
        /// the server.
        /// </summary>
        public void RegisterForSynchronization()
        {
            // UTC is used so that times stay comparable across devices and time zones.
            LastUpdated = DateTime.UtcNow;
            ServerSynchronizationPending = true;
        }

        /// <summary>
        /// Merges this object with the other object.
        /// This is the method that is called when an updated object is downloaded from the server.
        /// </summary>
        /// <param name="fromServer">The object from the server that is to be merged with this object.</param>
        protected abstract void Merge(T fromServer);
    }
}
