/*
 * Shuffle button animation whose active state stops at progress 0.507.
 */
using OneApp.Core.Models.Animation;

namespace OneApp.Views.Player.Animations;

public class PlayerShuffleAnimationView : PlayerBaseAnimationView
{
    public PlayerShuffleAnimationView() : base(LottieAnimationTypes.PlayerShuffle, 0.507f)
    {
    }
}
