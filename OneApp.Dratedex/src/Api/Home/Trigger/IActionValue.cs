/*
 * Lets a trigger action value report which ActionType it carries.
 */
namespace OneApp.Dratedex.Api.Home.Trigger;

public interface IActionValue {
    ActionType ActionType { get; }
}
