using OneApp.Controls.ViewModels.FormField;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Represents an entry input that tells the platform's autofill what kind of value it asks for.
/// </summary>
public class AutofillEntryInput : EntryInput
{
    public static readonly BindableProperty ContentTypeProperty = BindableProperty.Create(
        nameof(ContentType),
        typeof(EntryInputContentType?),
        typeof(AutofillEntryInput),
        null,
        BindingMode.OneWay);

    public AutofillEntryInput()
    {
        this.SetBinding(ContentTypeProperty, nameof(AutofillEntryInputViewModel.ContentType));
    }

    public EntryInputContentType? ContentType
    {
        get => (EntryInputContentType?)GetValue(ContentTypeProperty);
        set => SetValue(ContentTypeProperty, value);
    }
}
