/*
 * Copies a Tidal artist bio's text and summary into read-only properties, and leaves both null
 * when no bio is passed.
 */
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Tidal.Models
{
    public class AppArtistBio
    {
        #region Initialization
        public AppArtistBio(TidalArtistBio tidalArtistBio = null)
        {
            if (tidalArtistBio != null)
            {
                Text = tidalArtistBio.Text;
                Summary = tidalArtistBio.Summary;
            }
        }
        #endregion

        #region Properties
        public string Text { get; }

        public string Summary { get; }
        #endregion
    }
}
