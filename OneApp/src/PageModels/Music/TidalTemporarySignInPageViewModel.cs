/*
 * Empty content view model backing the temporary Tidal sign-in page that the welcome page can
 * navigate to.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Music
{
    public class TidalTemporarySignInPageViewModel : ContentArchetypeViewModel
    {
        public TidalTemporarySignInPageViewModel()
        {
        }
    }
}
