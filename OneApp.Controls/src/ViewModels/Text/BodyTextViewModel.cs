/*
 * Bindable holder for a body text and a meta text, each offered as a plain string and as
 * FormattedText; all four are set independently and nothing keeps the plain and formatted forms in
 * step.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.ViewModels.Text;

public class BodyTextViewModel : ControlViewModelBase
{
    private string _text;
    private FormattedText _spanText;
    private string _metaText;
    private FormattedText _metaSpanText;

    public string Text { get => _text; set => Set(ref _text, value); }
    public FormattedText SpanText  { get => _spanText; set => Set(ref _spanText, value); }
    public string MetaText { get => _metaText; set => Set(ref _metaText, value); }
    public FormattedText MetaSpanText { get => _metaSpanText; set => Set(ref _metaSpanText, value); }
}
