namespace OneApp.Core.Models.Enums;

/// <summary>
///   Values for the ListArchetype field.
/// </summary>
public enum ListArchetypeTypesEnum
{
  /// <summary>
  ///   List of message entries
  /// </summary>
  SimpleList,

  /// <summary>
  ///   List of GroupMessageEntries (messages grouped by title)
  /// </summary>
  GroupedList,

  /// <summary>
  ///   List of RadioStationEntries
  /// </summary>
  RadioList,

  /// <summary>
  ///   List of RadioStationEntries grouped by country
  /// </summary>
  GroupedRadioList
}
