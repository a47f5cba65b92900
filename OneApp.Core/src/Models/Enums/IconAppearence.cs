/*
 * Icon styles: black, white, enclosed, circle, legacy or none.
 */
namespace OneApp.Core.Models.Enums;

public enum IconAppearence
{
  BlackIcon,
  WhiteIcon,
  Enclosed,
  Circle,
  Legacy,
  None
}
