/*
 * Repeat button animation whose active state stops at progress 0.507.
 */
using OneApp.Core.Models.Animation;

namespace OneApp.Views.Player.Animations;

public class PlayerRepeatAnimationView : PlayerBaseAnimationView
{
    public PlayerRepeatAnimationView() : base(LottieAnimationTypes.PlayerRepeat, 0.507f)
    {
    }
}
