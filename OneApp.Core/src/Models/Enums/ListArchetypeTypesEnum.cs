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
  TitleWithHeader,
  ActionCells = ActionList,
  ActionList = SimpleList,
  ActionsList = RadioList,
  ArrowItemList = GroupedList,
  Body = GroupedList,
  Caption = GroupedList,
  CheckBoxGroup = RadioList,
  Checkbox = GroupedList,
  CommandActionCellList = ActionList,
  Content = ActionList,
  Grouped = GroupedList,
  GroupedRadio = RadioGroupsList,
  Groups = GroupedList,
  IconTextAndRadioButtonListWithButtons = RadioList,
  InfoOnly = GroupedList,
  InputFieldList = GroupedList,
  LargeRadio = RadioList,
  Links = GroupedList,
  List = ActionList,
  ListTypeMulti = GroupedList,
  MultipleChoice = RadioList,
  Normal = ActionList,
  Primary = GroupedList,
  Radio = RadioList,
  RadioButtons = RadioList,
  RadioGroupsList = GroupedRadioList,
  ScrollView = GroupedList,
  Search = RadioList,
  Sectioned = GroupedList,
  SelectableGroupedList = GroupedList,
  Settings = GroupedList,
  Simple = ActionList,
  StandardList = GroupedList,
  lWithoutSearch = GroupedList
}
