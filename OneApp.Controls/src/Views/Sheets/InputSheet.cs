/*
 * Extends the selection sheet with a form field for text entry, inserted into the base's
 * container. It reports the outcome through TaskCompletionSource: the entered text on a positive
 * response and null on a negative one.
 */
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.ListItems.FormField;

namespace OneApp.Controls.Views.Sheets;

public class InputSheet : BasicSelectionSheet
{
    public InputSheet(InputSheetModel model)
        : base(model)
    {
        Model = model;
        SetupInputField();
    }

    public TaskCompletionSource<string?> TaskCompletionSource { get; } = new TaskCompletionSource<string?>();

    private InputSheetModel Model { get; }

    private async Task SetResultAndDismissAsync(string? value)
    {
        // The result is set only after dismissal completes, so awaiting callers resume once the
        // sheet is gone.
        await RequestDismissFromSheetAsync();
        // TrySetResult keeps the first response, so a second tap before dismissal cannot throw.
        TaskCompletionSource.TrySetResult(value);
    }

    protected override Task PositiveResponseAsync()
    {
        // A null entry value becomes an empty string, so this path never yields null.
        return SetResultAndDismissAsync(Model.EntryInput.Value ?? string.Empty);
    }

    protected override Task NegativeResponseAsync()
    {
        return SetResultAndDismissAsync(null);
    }

    private void SetupInputField()
    {
        var entryView = new FormFieldView
        {
            BindingContext = Model.EntryInput,
            IsVisible = Model.ShowInputField
        };

        // Index 1 places the field after the container's first child. The base constructor must
        // already have added at least one child, or Insert throws.
        _container.Children.Insert(1, entryView);
    }
}
