/*
 * Shows the model's MediaCollection as a wrapping flex layout of images, one per item, built by an
 * inline item template.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using OneApp.Controls.Views.Custom;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;
public class UploadFilePage : ContentArchetype
{
    private UploadFilePageModel _pageModel;
    public UploadFilePage(UploadFilePageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupMediaCollectionView();
    }

    private void SetupMediaCollectionView()
    {
        // Column direction with wrap fills each column downward and then starts a new one; End
        // justification pushes items toward the end of the main axis.
        FlexLayout flexList= new FlexLayout() { Wrap = FlexWrap.Wrap, Direction = FlexDirection.Column, JustifyContent = FlexJustify.End };
        BindableLayout.SetItemsSource(flexList, _pageModel.MediaCollection);
        BindableLayout.SetItemTemplate(flexList, new DataTemplate(() =>
        {
            ContentView view = new ContentView();
            CustomImage _image = new CustomImage();
            // Pixel width divided by density gives device-independent units; a third of that minus
            // 8 gives the tile width. For example, 1080 px at density 3 gives 360 / 3 − 8 = 112.
            // It is computed once per item when the item is created.
            view.WidthRequest = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density / 3 - 8;
            view.Margin = new Thickness(2);
            _image.Aspect = Aspect.AspectFit;
            // The "." path binds the whole item as the image source.
            _image.SetBinding(Image.SourceProperty, ".");
            view.Content = _image;
            return view;
        }));
        Container = flexList;
    }
}
