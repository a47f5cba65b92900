/*
 * Ways to size an image; Fit is an alias of AspectFit.
 */
namespace OneApp.Core.Models.Common;

public enum ImageAspect
{
  AspectFit,
  AspectFill,
  Fill,
  Aspect23By17,
  Center,
  Square,
  Tall,
  Wide,
  WidescreenSquished,
  Fit = AspectFit
}
