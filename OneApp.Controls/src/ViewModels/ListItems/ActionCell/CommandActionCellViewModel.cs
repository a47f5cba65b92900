using System.Windows.Input;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Cell that runs a command on tap. isEnabled null is treated as enabled.
/// </summary>
public class CommandActionCellViewModel : InfoActionCellViewModel
{
    private ICommand _command;
    private object _commandParameter;

    public CommandActionCellViewModel(
        string title,
        ICommand command = null,
        ImageType? rightImage = null,
        ImageType? leftImage = null,
        string value = null,
        object commandParameter = null,
        bool isNotificationDotVisible = false,
        FontImageEnum? rightFontImage = null,
        FontImageEnum? leftFontImage = null,
        object identificationObject = null,
        bool? isEnabled = true,
        bool destructive = false,
        bool listActionItem = false,
        bool isHomeCell = false,
        bool showDividerLine = false,
        bool isChevronVisible = false)
        : base(title, null, rightImage, leftImage, value, isNotificationDotVisible, rightFontImage, leftFontImage, null)
    {
        IsEnabled = isEnabled ?? true;
        _command = command;
        _commandParameter = commandParameter;
        IdentificationObject = identificationObject;
        IsDestructive = destructive;
        IsListActionItem = listActionItem;
        IsHomeCell = isHomeCell;
        ShowDivider = showDividerLine;
        // A cell given no right image of its own shows the chevron.
        if (isChevronVisible && !GotRightImage) RightImage = ImageType.ChevronRight;
    }

    /// <summary>
    /// The cell stands as an item of a list of actions.
    /// </summary>
    public bool IsListActionItem { get; }

    /// <summary>
    /// The cell stands for a home in the homes list.
    /// </summary>
    public bool IsHomeCell { get; }

    /// <summary>
    /// A destructive cell shows its title in red.
    /// </summary>
    public bool IsDestructive { get; }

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

    public object IdentificationObject { get; set; }

    /// <summary>
    /// A divider line is drawn under the cell (set by the constructor's showDividerLine or by the menu pages).
    /// </summary>
    public bool ShowDivider { get; set; }

    /// <summary>
    /// Presentation flags the menu pages set on their rows.
    /// </summary>
    public bool UseAlternateStyle { get; set; }

    public bool AccessibleHint { get; set; }

    public bool IsCommandAllowedInSortableMode { get; set; }
}

/// <summary>
/// Typed form of the command cell. The parameter is stored untyped and read back by type.
/// </summary>
public class CommandActionCellViewModel<TCommandParameter>(
    string title,
    ICommand command,
    ImageType? rightImage = null,
    ImageType? leftImage = null,
    string value = null,
    TCommandParameter commandParameter = default,
    bool isNotificationDotVisible = false,
    FontImageEnum? rightFontImage = null)
    : CommandActionCellViewModel(title, command, rightImage, leftImage, value, commandParameter,
        isNotificationDotVisible, rightFontImage)
{
    /// <summary>
    /// Returns default when CommandParameter was later replaced with a value of another type, or
    /// with null.
    /// </summary>
    public TCommandParameter KnownCommandParameter => CommandParameter is TCommandParameter value ? value : default;
}
