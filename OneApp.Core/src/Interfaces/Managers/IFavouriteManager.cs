/*
 * Declares activating a favourite by number and reading favourites as a string-to-string
 * dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IFavouriteManager
    {
        Task<bool> ActivateFavourite(int number);
        Task<Dictionary<string, string>> GetFavourites();
    }
}
