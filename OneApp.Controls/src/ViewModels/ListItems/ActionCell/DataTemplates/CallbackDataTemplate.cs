/*
 * A template selector that defers to a callback: each selection returns a new template whose
 * content comes from calling the callback with the item and container.
 */
namespace OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;

public class CallbackDataTemplate : DataTemplateSelector
{
    private readonly Func<object, BindableObject, object> _callbackDataTemplateSelector;

    public CallbackDataTemplate(Func<object, BindableObject, object> callbackDataTemplateSelector)
    {
        _callbackDataTemplateSelector = callbackDataTemplateSelector;
    }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // The callback runs only when the template creates content, not during selection.
        return new DataTemplate(() => _callbackDataTemplateSelector.Invoke(item, container));
    }
}
