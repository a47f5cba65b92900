using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Syrotec.Utilities.HeadTracking;
using OneApp.Application.Factories;

namespace OneApp.Application.Helpers
{
    /// <summary>
    /// Chooses the spatial audio policy. Only DE16 gets TalmeVikSpatialAudioPolicy, and any other
    /// type, or a null type, gets the default policy.
    /// </summary>
    public static class SpatialAudioPolicyFactory
    {
        public static ISpatialAudioPolicy GetPolicy(ISyrotecProduct product, IABToggleManager abToggleManager)
        {
            if (product.ProductType?.Equals(ProductTypeFactory.AllProducts.DE16) == true)
            {
                return new TalmeVikSpatialAudioPolicy(product, abToggleManager);
            }

            return new DefaultSyrotecSpatialAudioPolicy(product, abToggleManager);
        }
    }
}
