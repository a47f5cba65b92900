/*
 * Contract for modal dialogs: menus, messages, yes/no prompts, multi-option prompts and text
 * input, with most of them returning the user's answer as a task.
 */
using OneApp.Core.Models.Common.Menus;

namespace OneApp.Core.Interfaces.Services;

public interface IDialogService
{
  void ShowDialogMenu(List<MenuItemInfo> menuItems, string menuTitle = null);

  Task<MenuItemInfo> ShowDialogMenuAsync(List<MenuItemInfo> menuItems, string title = null, Action onShown = null);

  Task<bool> ShowMessageAsync(string message, string title = null, string positiveText = null);

  Task<bool> ShowPromptAsync(
    string message,
    string title = null,
    string positiveText = null,
    string negativeText = null,
    bool preferPositive = false,
    bool isDestructive = false);

  /// <summary>
  /// Takes the same arguments as ShowPromptAsync, but the answer is a nullable bool, so it can
  /// report a result that is neither yes nor no.
  /// </summary>
  Task<bool?> ShowPromptNullableAsync(
    string message,
    string title = null,
    string positiveText = null,
    string negativeText = null,
    bool preferPositive = false,
    bool isDestructive = false);

  /// <summary>
  /// Returns an int instead of a bool, because the user chooses among several positive options.
  /// </summary>
  Task<int> ShowMultiPromptAsync(string message, string[] positiveOptions, string negativeText = null, string title = null);

  Task<string> ShowInputPromptAsync(
    string body,
    string title,
    string positiveText = null,
    string negativeText = null,
    bool positiveDefault = true);
}
