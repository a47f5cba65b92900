/*
 * Contract for a media server that can listen, with cancellation, and report whether it is
 * listening.
 */
namespace OneApp.Core.Interfaces.Services;

public interface IMediaServer
{
  bool IsListening { get; }

  Task ListenAsync(CancellationToken cancellationToken = default);
}
