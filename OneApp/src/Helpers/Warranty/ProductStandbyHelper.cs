using System.Collections.Generic;
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Helpers.Warranty
{
    public static class ProductStandbyHelper
    {
        private static readonly IAppManagers _appManagers = ServiceHelper.GetService<IAppManagers>();

        /// <summary>
        /// The checks run from the broadest assumption to the narrowest; any single match is enough
        /// to report true.
        /// </summary>
        public static bool AnyStandbyCapableSpeakers()
        {
            //If user has NL/ML, we cannot say at this point, so we just say true by default, as we cannot assume
            if (UserHasNlMlConverter())
            {
                return true;
            }

            //If we find one product does it all is fine. 
            if (GetReachableProducts().Any())
            {
                return true;
            }

            //Since the above is not the case, if just had one active ML then the broadcast command will set all products in ML to standby, hence we can just find one speaker that is playing ML.
            if (GetMultiRoomProducts().Any())
            {
                return true;
            }

            return false;
        }

        private static bool UserHasNlMlConverter()
        {
            if (_appManagers.ProductList.Products.Any(x => x.ProductType.Equals(ProductTypeFactory.AllProducts.DranoLorConverter)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Portable speakers and speakers hidden from the home page never count; here only
        /// idle-free standalone speakers, neither leading nor following a group, qualify.
        /// </summary>
        public static IEnumerable<IProduct> GetReachableProducts() => _appManagers.ProductList.Products.Where(x => !x.IsPortableProduct && x.IsPlaying && x.IsReachable && !x.Multiroom.IsLeader && !x.Multiroom.IsFollower && x.CanBeShownOnHomePage);
        /// <summary>
        /// Only group leaders are counted, since one playing leader stands for every speaker
        /// following it.
        /// </summary>
        public static IEnumerable<IProduct> GetMultiRoomProducts() => _appManagers.ProductList.Products.Where(x => !x.IsPortableProduct && x.IsPlaying && x.IsReachable && x.Multiroom.IsLeader && x.CanBeShownOnHomePage);
    }
}
