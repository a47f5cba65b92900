using System;
using OneApp.Core.Models.Product.Software;
using OneApp.Utilities.Extensions;

namespace OneApp.Layouts.Archetypes.Specifics;

/// <summary>
/// View model for image content archetypes that display update progress.
/// </summary>
public abstract class UpdatingImageContentArchetypeViewModelBase : ImageContentArchetypeViewModel
{
    /// <summary>
    /// The three texts stay null until a subclass sets them, since only derived types can write
    /// them.
    /// </summary>
    private string _bodyText;
    private string _metaText;
    private string _developerInfoText;
    /// <summary>
    /// Only derived types change IsUpdating, and IsUpdatingChanged is raised from the setter.
    /// </summary>
    private bool _isUpdating;
    /// <summary>
    /// Unlike the other state, ShowProgress has a public setter, so code outside the view model can
    /// switch the progress display.
    /// </summary>
    private bool _showProgress;
    /// <summary>
    /// Null until progress is set. ProgressChanged passes the new value, which may be null.
    /// </summary>
    private SoftwareUpdateProgress? _progress;

    /// <summary> Fires after the updating status changes. </summary>
    public event EventHandler IsUpdatingChanged;

    /// <summary> Fires after show progress changes. </summary>
    public event EventHandler ShowProgressChanged;

    /// <summary> Fires after the progress changes. </summary>
    public event EventHandler<SoftwareUpdateProgress?> ProgressChanged;

    /// <summary> Gets or sets the body text. </summary>
    public string BodyText { get => _bodyText; protected set => Set(ref _bodyText, value); }

    /// <summary> Gets or sets the meta text. </summary>
    public string MetaText { get => _metaText; protected set => Set(ref _metaText, value); }

    /// <summary> Gets or sets the developer info text. </summary>
    public string DeveloperInfoText { get => _developerInfoText; protected set => Set(ref _developerInfoText, value); }

    /// <summary> Gets or sets the value for if is updating is in progress. </summary>
    public bool IsUpdating { get => _isUpdating; protected set => Set(ref _isUpdating, value, () => IsUpdatingChanged?.Invoke(this, null)); }

    /// <summary> Gets or sets a value indicating whether the progress is shown. </summary>
    public bool ShowProgress { get => _showProgress; set => Set(ref _showProgress, value, () => ShowProgressChanged?.Invoke(this, null)); }    

    /// <summary> Gets the progress for showing the software update. </summary>
    public SoftwareUpdateProgress? Progress { get => _progress; protected set => Set(ref _progress, value, () => ProgressChanged?.Invoke(this, value)); }
}
