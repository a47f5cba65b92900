/*
 * Base for media item view models: builds image, title, description, tags and initials child view
 * models once in the constructor, and carries a command with its parameter, highlight and playing
 * flags and an untyped data source.
 */
using System.Windows.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Media;

public abstract class MediaItemViewModelBase : ControlViewModelBase, IMediaDetailsItem
{
    private ICommand _command;
    private object _commandParameter;
    private bool _isHighlighted;
    private bool _isPlaying;

    /// <summary>
    /// Starts empty rather than null; AlternativeId has no default.
    /// </summary>
    public string Id { get; set; } = string.Empty;

    public MediaItemViewModelBase()
    {
        ImageVM = new MediaImageViewModel();
        TitleVM = new LabelViewModel(true);
        DescriptionVM = new LabelViewModel(true);
        TagsVM = new TagsViewModel();
        // Initials start hidden; this property stays settable, unlike the other child view models.
        InitialsVM = new InitialsViewModel { IsVisible = false };
    }

    public string AlternativeId { get; set; }

    public MediaImageViewModel ImageVM{ get; }

    public LabelViewModel TitleVM { get; }

    public LabelViewModel DescriptionVM { get; }

    public TagsViewModel TagsVM { get; }

    public InitialsViewModel InitialsVM { get; set; }

    public ICommand Command
    {
        get => _command;
        set => Set(ref _command, value);
    }

    public object CommandParameter
    {
        get => _commandParameter;
        set => Set(ref _commandParameter, value);
    }

    public bool IsHighlighted
    {
        get => _isHighlighted;
        set => Set(ref _isHighlighted, value);
    }

    public bool IsPlaying
    {
        get => _isPlaying;
        set => Set(ref _isPlaying, value);
    }

    /// <summary>
    /// Untyped object the owner attaches; this class never reads it.
    /// </summary>
    public object DataSource { get; set; }
}
