/*
 * Converts a Tidal mix entity into an app mix tagged as Tidal content. It keeps the entity and
 * copies the id, title, type, number, artist names and three image URLs. With a null mix only
 * TidalMix is assigned, so even ContentSource stays at its base default.
 */
using System.Linq;
using OneApp.Core.Models.Content;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Tidal.Models
{

    public class AppTidalMix : AppMix
    {
        #region Initialization
        public AppTidalMix(TidalMix tidalMix)
        {
            TidalMix = tidalMix;

            if (tidalMix is not null) 
            {
                Id = tidalMix.Id;
                Title = tidalMix.Title ?? string.Empty;
                Type = tidalMix.Type;
                // Joins artist names with a comma and space, so artists A and B give "A, B". A
                // null artist list gives an empty string.
                SubTitle = string.Join(", ", tidalMix.Artists?.Select(x => x.Name) ?? Enumerable.Empty<string>());
                MixNumber = tidalMix.MixNumber;
                ContentSource = ContentSource.Tidal;

                // ArtistNames is assigned only when there is at least one artist; otherwise it
                // keeps its base value.
                if (tidalMix.Artists?.Any() == true)
                {
                    ArtistNames = tidalMix.Artists.Select(x => x.Name).ToList();    
                }

                // S, M and L are read without their own null checks, so all three must be present
                // whenever MixImages is.
                if (tidalMix.MixImages is not null)
                {
                    Image.SmallImageUrl = tidalMix.MixImages.S.Url;
                    Image.MediumImageUrl = tidalMix.MixImages.M.Url;
                    Image.LargeImageUrl = tidalMix.MixImages.L.Url;
                }
            }
        }
        #endregion
        
        #region Properties
        public TidalMix TidalMix { get; }
        #endregion
    }

}
