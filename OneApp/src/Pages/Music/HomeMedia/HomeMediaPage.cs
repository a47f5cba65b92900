using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.HomeMedia;

namespace OneApp.Pages.Music.HomeMedia;

/// <summary>
/// Home media servers: the servers on the account and those discovered are the list from the
/// archetype and page model; over them, the scanning spinner while a discovery runs and the text
/// shown when it found nothing.
/// </summary>
public class HomeMediaPage : ListArchetype
{
    public HomeMediaPage(HomeMediaViewModel model) : base(model)
    {
        AddToHeader(new LoadingSpinnerWithDescription(model.ScanningSpinnerViewModel));
        AddToHeader(new InformationTextView(model.NothingFoundTextViewModel));
    }
}
