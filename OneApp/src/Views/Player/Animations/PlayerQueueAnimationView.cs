/*
 * Queue button animation whose active state stops at progress 0.513.
 */
using OneApp.Core.Models.Animation;

namespace OneApp.Views.Player.Animations;

public class PlayerQueueAnimationView : PlayerBaseAnimationView
{
    public PlayerQueueAnimationView() : base(LottieAnimationTypes.PlayerQueue, 0.513f)
    {
    }
}
