/*
 * Lets a view expose a settable flag that turns scrolling on or off.
 */
namespace OneApp.Core.Interfaces;

public interface IDisableScroll
{
    bool IsScrollEnabled { get; set; }
}
