/*
 * Page view model that adds no members to its base class.
 */
using OneApp.PageModels.Base;

namespace OneApp.PageModels.Menu.Developer;

public class MediaComponentsPageViewModel : PageViewModelBase
{    
}
