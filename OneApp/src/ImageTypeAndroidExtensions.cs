/*
 * Maps an image type to an Android drawable resource id by looking up its name, falling back to a
 * fixed id on failure.
 */
using Android.Content;
using Android.OS;
using OneApp.Controls.Helpers;
using OneApp.Core.Models.Images;

public static class ImageTypeAndroidExtensions
{
    public static int ToResourceId(this ImageType imageType)
	{
        try
        {
            // Android resource names cannot contain hyphens, so "a-b" is looked up as "a_b".
            var imageName = ImageTypeExtension.RetrieveImageName(imageType).Replace("-", "_");
            var context = global::Android.App.Application.Context;
            var resId = context.Resources.GetIdentifier(imageName, "drawable", context.PackageName);
            // Zero means no matching drawable was found.
            return resId == 0 ? 17301659 : resId;
        }
        catch
        {
            return 17301659;
        }
    }
}
