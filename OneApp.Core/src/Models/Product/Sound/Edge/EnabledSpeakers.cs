/*
 * Speaker selections, numbered Front 0 through Right 9 in declaration order.
 */
namespace OneApp.Core.Models.Product.Sound.Edge
{
    public enum EnabledSpeakers
    {
        Front,

        Both,

        Rear,

        Unknown,
        AllSpeakers,
        FrontSpeakers,
        Left,
        Omni,
        RearSpeakers,
        Right
    }
}
