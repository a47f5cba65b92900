/*
 * Holds the version text, empty by default, and whether an update exists, both set through Set;
 * UseBigLabel is a plain flag without notification.
 */
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Labels;

public class VersionLabelViewModel : ControlViewModelBase
{
    private bool _hasUpdate;

    public bool HasUpdate
    {
        get => _hasUpdate;
        set => Set(ref _hasUpdate, value);
    }

    private string _versionAsText = string.Empty;

    public string VersionAsText
    {
        get => _versionAsText;
        set => Set(ref _versionAsText, value);
    }

    public bool UseBigLabel { get; set; }
}
