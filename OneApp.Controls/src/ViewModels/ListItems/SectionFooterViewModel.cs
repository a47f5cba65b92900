/*
 * Section footer text stored as FormattedText; the plain Text property reads that text and writes
 * by converting with ToFormattedText.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.ViewModels.ListItems;

public class SectionFooterViewModel : ControlViewModelBase
{
    private FormattedText _spanText;

    public SectionFooterViewModel()
    {
    }

    public SectionFooterViewModel(string text)
    {
        this.Text = text;
    }

    public SectionFooterViewModel(FormattedText spanText)
    {
        // Writes the field directly, so no change notification is raised during construction.
        this._spanText = spanText;
    }

    public string Text
    {
        get => _spanText?.Text;
        set => SpanText = value.ToFormattedText();
    }

    public FormattedText SpanText
    {
        get => _spanText;
        set => Set(ref _spanText, value);
    }
}
