/*
 * Exposes an update's comma-separated language list as a list of individual entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models.SoftwareUpdate
{
    public class CustomParameters
    {
        public string? SupportedLanguages
        {
            get;
            set;
        }

        /// <summary>
        /// Splits on commas without trimming, and builds a new list on each read. "en,da" gives two
        /// entries; a null value gives an empty list.
        /// </summary>
        public List<string> ListOfSupportedLanguages
        {
            get
            {
                var split = SupportedLanguages?.Split(',');
                return split?.ToList() ?? [];
            }
        }
    }
}
