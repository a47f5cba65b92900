using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Controls.Helpers.TextConverters;

namespace OneApp.Controls.ViewModels.Text;

/// <summary>
/// Groups a small metadata headline above the main headline, each with its own label so they can be
/// styled and updated separately.
/// </summary>
public class RalvinexHeadlineViewModel : ControlViewModelBase
{
    public RalvinexHeadlineViewModel()
    {
        // Both labels are created with the same constructor flag and are never replaced, so views
        // can bind to them once.
        MetaHeadlineVM = new LabelViewModel(true);
        HeadlineVM = new LabelViewModel(true);
    }

    /// <summary>
    /// Gets a metadata headline view model instance.
    /// </summary>
    public LabelViewModel MetaHeadlineVM { get; }

    /// <summary>
    /// Gets a headline view model instance.
    /// </summary>
    public LabelViewModel HeadlineVM { get; }
}
