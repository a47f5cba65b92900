using Android.Graphics;
using Android.Widget;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;
using OneApp.Controls.Views.Custom;
using IImage = Microsoft.Maui.IImage;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Draws the picture of a <see cref="CustomImage"/> in its TintColor; without a TintColor the
    /// picture is drawn as it is.
    /// </summary>
    public class AndroidCustomImageHandler : ImageHandler
    {
        public static readonly IPropertyMapper<IImage, ImageHandler> CustomImageMapper =
            new PropertyMapper<IImage, ImageHandler>(Mapper)
            {
                [nameof(CustomImage.TintColor)] = MapTintColor,
            };

        public AndroidCustomImageHandler() : base(CustomImageMapper)
        {
        }

        private static void MapTintColor(ImageHandler handler, IImage image)
        {
            if (handler.PlatformView is not ImageView imageView || image is not CustomImage customImage)
            {
                return;
            }

            if (customImage.TintColor == null)
            {
                imageView.ClearColorFilter();
            }
            else
            {
                imageView.SetColorFilter(customImage.TintColor.ToAndroid(), PorterDuff.Mode.SrcIn);
            }
        }
    }
}
