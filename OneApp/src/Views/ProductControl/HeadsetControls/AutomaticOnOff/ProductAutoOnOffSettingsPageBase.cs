/*
 * Builds the base page for automatic on/off settings: a stack holding a subtitle (earbud or
 * headphone wording) and a product image. Subclasses append their controls to RootStackLayout.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;

namespace OneApp.Views.ProductControl.HeadsetControls.AutomaticOnOff;

public abstract class ProductAutoOnOffSettingsPageBase : ContentArchetype
{
    private readonly ProductAutoOnOffSettingsPageViewModelBase _viewModel;

    protected ProductAutoOnOffSettingsPageBase(ProductAutoOnOffSettingsPageViewModelBase viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // The stack is built in the constructor so subclass constructors, which run afterwards,
        // can append to it.
        RootStackLayout = new StackLayout
        {
            Children =
            {
                CreateSubtitleView(),
                CreateImage()
            }
        };

        // The same stack becomes the page content, so anything added to RootStackLayout later
        // shows on the page.
        Container = RootStackLayout;
    }

    protected StackLayout RootStackLayout { get; }

    private View CreateSubtitleView()
    {
        return new BodyTextView
        {
            Text = _viewModel.IsEarbudProduct
                ? FeatureResources.AutomaticOnOffCustomiseBehaviourEarbuds
                : FeatureResources.AutomaticOnOffCustomiseBehaviourHeadphones
        };
    }

    private View CreateImage()
    {
        var customImage = new CustomImage
        {
            ProductImage = ProductImageType.PurpleStackThumbnail,
            Aspect = Aspect.AspectFit,
            ProductInfo = _viewModel.ProductInfo
        };
        
        // Tablets get a fixed 375 square, centred. Other devices bind height to the image's own
        // width, so a 360-wide image is 360 high.
        if(DeviceInfo.Idiom == DeviceIdiom.Tablet)
        {
            var fixedSize = 375;
            customImage.HeightRequest = fixedSize;
            customImage.WidthRequest = fixedSize;
            customImage.HorizontalOptions = LayoutOptions.Center;
        } else {
            // The source is the image itself, so its own Width drives its HeightRequest.
            customImage.SetBinding(HeightRequestProperty, new Binding(nameof(Width), mode: BindingMode.OneWay, source: customImage));
        }
        return customImage;
    }
}
