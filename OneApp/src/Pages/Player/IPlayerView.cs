/*
 * Player view contract that exposes a settable flag enabling swiping.
 */
namespace OneApp.Pages.Player;

public interface IPlayerView
{
    bool IsSwipeEnabled { get; set; }
}
