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
  GroupedRadioList,
  ActionCells,
  ActionList,
  ActionsList,
  ArrowItemList,
  Body,
  Caption,
  CheckBoxGroup,
  Checkbox,
  CommandActionCellList,
  Content,
  Grouped,
  GroupedRadio,
  Groups,
  IconTextAndRadioButtonListWithButtons,
  InfoOnly,
  InputFieldList,
  LargeRadio,
  Links,
  List,
  ListTypeMulti,
  MultipleChoice,
  Normal,
  Primary,
  Radio,
  RadioButtons,
  RadioGroupsList,
  ScrollView,
  Search,
  Sectioned,
  SelectableGroupedList,
  Settings,
  Simple,
  StandardList,
  TitleWithHeader,
  lWithoutSearch
}
