/*
 * Contract for objects that raise an event when a timeout happens.
 */
namespace OneApp.Core.Interfaces.Services;

public interface IHaveTimeoutHappened
{
  event EventHandler TimeoutHappened;
}
