using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Labels;

public class LabelViewModel : ControlBaseViewModel
{
    private string? _text;
    private readonly bool _formatText;

    /// <summary>
    /// With formatText false, incoming text is stored exactly as given. A selectable label lets
    /// the user select and copy its text. The other flags are read by the label the view model is
    /// attached to.
    /// </summary>
    public LabelViewModel(bool formatText = true, bool isSelectable = false, bool isBold = false, bool isHeader = false,
        bool isMultiline = false, bool addMarginBottom = false, bool requireFullWidth = false)
    {
        _formatText = formatText;
        IsSelectable = isSelectable;
        IsBold = isBold;
        IsHeader = isHeader;
        IsMultiline = isMultiline;
        AddMarginBottom = addMarginBottom;
        RequireFullWidth = requireFullWidth;
        // Runs before any text is set, so a new label starts hidden.
        UpdateVisibilityBasedOnTextContent();
    }

    public bool IsSelectable { get; }

    public bool IsBold { get; }

    public bool IsHeader { get; }

    public bool IsMultiline { get; }

    public bool AddMarginBottom { get; }

    public bool RequireFullWidth { get; }

    public string? Text
    {
        get => _text;
        set
        {
            string? formattedText = value;
            if (_formatText)
            {
                formattedText = FormatText(value);
            }

            // Visibility is recomputed only when the stored text actually changes.
            if (Set(ref _text, formattedText))
            {
                UpdateVisibilityBasedOnTextContent();
            }
        }
    }

    private void UpdateVisibilityBasedOnTextContent()
    {
        // Null or empty text hides the label.
        IsVisible = !string.IsNullOrEmpty(_text);
    }

    private string? FormatText(string? text)
    {
        // Markup formatting is skipped for null and empty text, which pass through unchanged.
        if (!string.IsNullOrEmpty(text))
        {
            return text.FormatMarkupText();
        }

        return text;
    }
}
