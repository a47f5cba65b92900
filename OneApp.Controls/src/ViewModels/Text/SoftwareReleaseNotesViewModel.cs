/*
 * Prepares a release notes view from two labels: a version label marked as having an update and
 * shown large, and a selectable label whose text is HTML rendered from Markdown by Markdig.
 * SetVersion and SetContent each write only their own label, so they may be called in any order.
 */
using Markdig;

using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Helpers;

namespace OneApp.Controls.ViewModels.Text;

public class SoftwareReleaseNotesViewModel : ControlViewModelBase
{
    #region Variables

    /// <summary>
    /// The logger.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoftwareReleaseNotesViewModel");
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="SoftwareReleaseNotesViewModel"/> class.
    /// </summary>
    public SoftwareReleaseNotesViewModel()
    {
        VersionLabelVM = new VersionLabelViewModel();
        ReleaseContentVM = new LabelViewModel(isSelectable: true);

        VersionLabelVM.HasUpdate = true;
        VersionLabelVM.UseBigLabel = true;
    }
    #endregion

    #region Public properties

    public VersionLabelViewModel VersionLabelVM { get; private set; }
    public LabelViewModel ReleaseContentVM { get; private set; }
    #endregion

    #region Public methods

    public void SetVersion(Version version)
    {
        // A null version skips this check and reaches the format call with a null argument. Only a
        // non-null version that VersionHelper rejects shows the "--" placeholder.
        if (version != null && !VersionHelper.IsVersionValid(version))
        {
            VersionLabelVM.VersionAsText = "--";
            return;
        }

        // Internal or debug builds pass 4 as the component count and all other builds pass 3.
        var versionText = StaticBuildTypeManager.IsInternalOrDebug
            ? (version != null ? VersionHelper.ConvertVersionToString(version, 4) : null)
            : (version != null ? VersionHelper.ConvertVersionToString(version, 3) : null);

        VersionLabelVM.VersionAsText = string.Format(FeatureResources.SoftwareVersionReleaseNotesVersion, versionText);
    }

    public void SetContent(string content)
    {
        // Null or empty Markdown clears the label without calling the parser.
        if (string.IsNullOrEmpty(content))
        {
            ReleaseContentVM.Text = string.Empty;
            return;
        }

        try
        {
            ReleaseContentVM.Text = Markdown.ToHtml(content);
        }
        catch (Exception exception)
        {
            // After a parse failure the error is logged and the label is emptied, so neither raw
            // Markdown nor earlier notes remain on screen.
            _logger.Error(exception, "Error parsing release notes to HTML");

            ReleaseContentVM.Text = string.Empty;
        }
    }
    #endregion
}
