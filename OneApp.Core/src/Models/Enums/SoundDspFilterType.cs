/*
 * Sound DSP filter types; None is the default zero value and Unknown comes last.
 */
namespace OneApp.Core.Models.Enums;

public enum SoundDspFilterType
{
  None,
  Free,
  Corner,
  Wall,
  Table,
  Unknown
}
