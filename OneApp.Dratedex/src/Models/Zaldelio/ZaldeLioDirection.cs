/*
 * Direction values in which later members alias earlier ones; for example, Left equals LeftFront,
 * whose value is 7.
 */
namespace OneApp.Dratedex.Models.Zaldelio;

public enum ZaldeLioDirection
{
    Unknown,
    Omni,
    Wide,
    Narrow,
    RightBack,
    RightFront,
    Front,
    LeftFront,
    LeftBack,
    Center,
    BackCenter,
    Mono = Omni,
    BackLeft = LeftBack,
    Left = LeftFront,
    Right = RightFront,
}
