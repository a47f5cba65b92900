/*
 * Animation styles a wrapper can apply, combining scale, slide, translate and fade.
 */
namespace OneApp.Utilities;

public enum RalvinexAnimationWrapperTypesEnum
{
    None,
    ScaleAndFade,
    SlideAndFade,
    ScaleTranslateAndFade
}
