/*
 * An entry input that also carries an optional content type, null until set.
 */
namespace OneApp.Controls.ViewModels.FormField;

public class AutofillEntryInputViewModel : EntryInputViewModel
{
    private EntryInputContentType? _contentType;

    public EntryInputContentType? ContentType
    {
        get => _contentType;
        set => Set(ref _contentType, value);
    }
}
