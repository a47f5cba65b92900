/*
 * Maps a product material to the pan-and-zoom setting a colour picker shows for it, plus the
 * settings for the materials before and after it in the order Metal, Stof, Aluminium, so a
 * multipart picker can show neighbouring views. Products without multipart support get one fixed
 * setting for the current view and none for neighbours.
 */
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Color;

namespace OneApp.Helpers
{
    public static class ColorPickerPanAndZoomMapper
    {
        /// <summary>
        /// Each call returns one of these shared instances. _allOther and _zaldeLioFabric hold
        /// equal values but are separate objects.
        /// </summary>
        private static PanAndZoomType _allOther = new(new(0f, 0f), 1f);
        private static PanAndZoomType _zaldeLioFabric = new(new(0f, 0f), 1f);
        private static PanAndZoomType _zaldeLioAlminium = new(new(-.5f, .06f), 6f);
        private static PanAndZoomType _zaldeLioPanels = new(new(.019f, -.8f), 2.5f);

        public static PanAndZoomType GetPreviousPanAndZoomType(Material? material, ProductType productType)
        {
            if (!productType.Capabilities.SetupCapabilities.SupportsMultipartColorPicker)
            {
                return null;
            }
            else
            {
                return material switch
                {
                    Material.Metal => null,
                    Material.Stof => _zaldeLioFabric,
                    Material.Aluminium => _zaldeLioAlminium,
                    _ => throw new ArgumentException("No material match found"),
                };
            }
        }

        public static PanAndZoomType GetPanAndZoomType(Material? material, ProductType productType)
        {
            // A null productType makes isMultipart null rather than false, so it falls through to
            // the material switch. The previous and next lookups dereference productType directly
            // instead.
            var isMultipart = productType?.Capabilities.SetupCapabilities.SupportsMultipartColorPicker;

            if (isMultipart == false)
            {
                return _allOther;
            }
            else
            {
                return material switch
                {
                    Material.Metal => _zaldeLioFabric,
                    Material.Stof => _zaldeLioAlminium,
                    Material.Aluminium => _zaldeLioPanels,
                    _ => throw new ArgumentException("No material match found"),
                };
            }
        }

        public static PanAndZoomType GetNextPanAnZoomType(Material? material, ProductType productType)
        {
            if (!productType.Capabilities.SetupCapabilities.SupportsMultipartColorPicker)
            {
                return null;
            }
            else
            {
                // Aluminium has nothing after it, so it gets null, and so does a null material.
                return material switch
                {
                    Material.Metal => _zaldeLioAlminium,
                    Material.Stof => _zaldeLioPanels,
                    _ => null,
                };
            }
        }
    }
}
