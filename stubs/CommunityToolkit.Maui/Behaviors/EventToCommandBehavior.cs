// Stand-in for CommunityToolkit.Maui (not served): turns the named event of the view it is attached
// to into a command call. The parameter is CommandParameter when set, else the event's args.
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : BaseBehavior<VisualElement>
{
    private static readonly MethodInfo _onEventMethod =
        typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic)!;

    private EventInfo? _event;
    private Delegate? _handler;

    public string? EventName { get; set; }

    public ICommand? Command { get; set; }

    public object? CommandParameter { get; set; }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);

        if (string.IsNullOrEmpty(EventName))
        {
            return;
        }

        _event = bindable.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event '{EventName}' on {bindable.GetType().Name}");
        _handler = Delegate.CreateDelegate(_event.EventHandlerType!, this, _onEventMethod);
        _event.AddEventHandler(bindable, _handler);
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        if (_event is not null && _handler is not null)
        {
            _event.RemoveEventHandler(bindable, _handler);
        }

        _event = null;
        _handler = null;
        base.OnDetachingFrom(bindable);
    }

    protected virtual object? ResolveParameter(object? eventArgs) => CommandParameter ?? eventArgs;

    private void OnEventRaised(object? sender, object? eventArgs)
    {
        var command = Command;
        var parameter = ResolveParameter(eventArgs);
        if (command?.CanExecute(parameter) == true)
        {
            command.Execute(parameter);
        }
    }
}

/// <summary>
/// The typed form: the command gets CommandParameter, else the event args when they are a
/// <typeparamref name="TType"/>, else the default value.
/// </summary>
public class EventToCommandBehavior<TType> : EventToCommandBehavior
{
    protected override object? ResolveParameter(object? eventArgs) =>
        CommandParameter ?? (eventArgs is TType value ? value : default(TType));
}
