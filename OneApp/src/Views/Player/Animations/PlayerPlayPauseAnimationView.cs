/*
 * Play/pause animation, 56 units square by default or 24 after ForMiniPlayer; the active state
 * plays to frame 18 and the inactive state to frame 0.
 */
using OneApp.Core.Models.Animation;
using Microsoft.Maui;

namespace OneApp.Views.Player.Animations;

public class PlayerPlayPauseAnimationView : PlayerBaseAnimationView
{
    public PlayerPlayPauseAnimationView() : base(LottieAnimationTypes.PlayerPlayPause, 18, 0)
    {
        Animation.HeightRequest = 56;
        Animation.WidthRequest = 56;
    }

    public void ForMiniPlayer()
    {
        Animation.HeightRequest = 24;
        Animation.WidthRequest = 24;
    }
}
