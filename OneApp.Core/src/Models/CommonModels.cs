namespace OneApp.Core.Models;

/// <summary>
/// How the user relates to a device; Unknown comes last, so the default value is Owner.
/// </summary>
public enum DeviceRelation
{
  Owner,
  User,
  Unknown,
  ExternalOwner,
  Follower,
  MyRalvinexProduct,
  Owned,
  SurroundParent
}

/// <summary>
/// Tells whether a change came from the app or from the product, so the app does not echo its own
/// changes back.
/// </summary>
public enum EmissionOrigin
{
  App,
  Product,
  ExternalAction,
  Authoritative,
  BusinessLogic,
  External,
  Notification,
  PollingEvent,
  Unknown
}

/// <summary>
/// A model that syncs both ways with the server and tracks changes not yet sent.
/// </summary>
public interface IUpdatable<T> : IEquatable<T>
{
  /// <summary>
  ///   Marked as <b>true</b> until the server has received the changes.
  ///   This flag is cleared when the changes have been synchronized.
  /// </summary>
  bool ServerSynchronizationPending { get; }

  /// <summary>
  ///   Synchronizes from the <paramref name="other">object</paramref>
  /// </summary>
  /// <param name="other">the object to synchronize with</param>
  void MergeFromServer(T other);

  /// <summary>
  ///   Clears the flag <see cref="ServerSynchronizationPending" /> when synchronization to server was a success
  /// </summary>
  void SynchronizedToServer();

  /// <summary>
  ///   When an object is synched from the server it has to be registered for synchronization again,
  ///   by setting <see cref="ServerSynchronizationPending" /> to <b>true</b>
  /// </summary>
  void RegisterForSynchronization();
}
