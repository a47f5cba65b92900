// Stand-in for CommunityToolkit.Maui (not served): base of the toolkit behaviors. A behavior takes
// the binding context of the view it is attached to, so bindings set on it resolve against the
// same view model as the view.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public abstract class BaseBehavior<TView> : Behavior<TView> where TView : VisualElement
{
    protected TView? View { get; private set; }

    protected override void OnAttachedTo(TView bindable)
    {
        base.OnAttachedTo(bindable);
        View = bindable;
        SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: bindable));
    }

    protected override void OnDetachingFrom(TView bindable)
    {
        RemoveBinding(BindingContextProperty);
        View = null;
        base.OnDetachingFrom(bindable);
    }
}
