using System;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// Generic OneApp content archetype to show an image on the page above all the content.
/// </summary>
public abstract class ImageContentArchetype : ContentArchetypeBase
{
    public Grid TopContainerGrid { get; } = new();
    public CustomImage ImageView { get; } = new();

    /// <summary>
    /// Simple image below the header.
    /// </summary>
    /// <param name="pageModel">The page archetype ViewModel.</param>
    /// <param name="isScrollable">Determines whether content should always be scrollable or fit on screen.</param>
    /// <param name="showLogo">Shows the brand logo over the top of the image.</param>
    public ImageContentArchetype(ImageContentArchetypeViewModel pageModel, bool isScrollable = true, bool showLogo = false) : base(pageModel, isScrollable)
    {
        // The image is added to the grid before the grid is handed to the base as TopContainer, so
        // the header already holds the image when it is placed.
        TopContainerGrid.Children.Add(ImageView);
        if (showLogo)
        {
            TopContainerGrid.Children.Add(new CustomImage { LocalImage = ImageType.BOLogo, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, Margin = new Thickness(0, 16) });
        }
        TopContainer = TopContainerGrid;
        SetBindings();
    }

    protected bool AllowScrollFromTop
    {
        // Making the header input-transparent lets touches on the image reach the content behind
        // it, so a scroll can start from the top area.
        set => TopContainer.InputTransparent = value;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // The aspect is only ever switched to AspectFit here, never back, so after a landscape
        // tablet layout it stays AspectFit until the binding sets it again.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet && width > height)
        {
            // Only on tablets restrict backgound to fixed height to avoid scaling issues on diagonal rotation.
            ImageView.Aspect = Aspect.AspectFit;
        }
    }

    protected override void OnViewLoading()
    {
        // The handler is attached on load and detached on unload in matching pairs, so a page that
        // is shown again does not add a second handler.
        ImageView.SizeChanged += ImageViewOnSizeChanged;
        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        ImageView.SizeChanged -= ImageViewOnSizeChanged;
        base.OnViewUnloading();
    }

    private void SetBindings()
    {
        // The aspect comes from the ViewModel's ImageAspect through AspectConverter rather than
        // being fixed on the view.
        ImageView.SetBinding(CustomImage.AspectProperty, nameof(ImageAspect), converter: new AspectConverter());

        // Each image source is bound on its own property; which of them wins when several are set
        // is decided by CustomImage.
        ImageView.SetBinding(CustomImage.SourceProperty, nameof(ImageContentArchetypeViewModel.ImageUrl));
        ImageView.SetBinding(CustomImage.ImageDataProperty, nameof(ImageContentArchetypeViewModel.ImageData));
        ImageView.SetBinding(CustomImage.AssetNameProperty, nameof(ImageContentArchetypeViewModel.AssetName));
        ImageView.SetBinding(CustomImage.ExternalSpeakerAsStringProperty, nameof(ImageContentArchetypeViewModel.ExternalSpeakerAssetName));
        ImageView.SetBinding(CustomImage.ProductInfoProperty, nameof(ProductInfo));
        ImageView.SetBinding(CustomImage.ProductTypeProperty, nameof(ProductType));
        ImageView.SetBinding(CustomImage.ProductImageProperty, nameof(ProductImageType));
        ImageView.SetBinding(CustomImage.ProductAssetColorIdProperty, nameof(ImageContentArchetypeViewModel.ProductAssetColorId));
        ImageView.SetBinding(CustomImage.LocalImageProperty, nameof(ImageType));
    }

    private void ImageViewOnSizeChanged(object sender, EventArgs e)
    {
        // Firs time bounds null and setting with every size changed.
        ImageView.Clip = new RoundRectangleGeometry
        {
            CornerRadius = 4,
            Rect = new Rect(0, 0, ImageView.Width, ImageView.Height)
        };
    }
}
