using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.PageModels.Features.ProductSetup.Tutorial;

namespace OneApp.Pages.ProductSetup.Tutorial;

/// <summary>
/// Shows one product image and swaps it only when the step's image type differs from the last one
/// shown.
/// </summary>
public class TutorialView : Grid
{
    CustomImage _image = new();
    /// <summary>
    /// This value marks that no image has been shown yet, so the first step appears without
    /// animation.
    /// </summary>
    ProductImageType _oldImageType = ProductImageType.GARRIREX_OMEGA;

    public TutorialView()
    {
        _image.Aspect = Aspect.AspectFill;
        Children.Add(_image);
    }

    // This basically manages what image to show, using a fade animation if the images are different.
    public async void UpdateStep(ProductTutorialStep currentStep, ProductInfo productInfo)
    {
        // Checking if our new image to show is different from the old one
        if (currentStep.ImageType != _oldImageType)
        {
            var newImage = currentStep.ImageType;

            // If this is true, then this is our first page, we don't want to animate anything
            if (_oldImageType == ProductImageType.GARRIREX_OMEGA)
            {
                _image.ProductImage = newImage;
                _image.ProductInfo = productInfo;
                _oldImageType = newImage;
            }
            else
            {
                // Recorded before the fade starts, so a step change during the fade compares
                // against the type now being shown.
                _oldImageType = newImage;
                // Apply the fade animation
                await FadeNewImageInAsync(productInfo, newImage);
            }
        }
    }

    async Task FadeNewImageInAsync(ProductInfo productInfo, ProductImageType newImage)
    {
        // Each fade lasts 300 ms, so a change takes about 600 ms, and the new image is set while
        // it is fully transparent.
        await _image.FadeTo(0, 300);
        _image.ProductInfo = productInfo;
        _image.ProductImage = newImage;
        await _image.FadeTo(1, 300);
    }
}
