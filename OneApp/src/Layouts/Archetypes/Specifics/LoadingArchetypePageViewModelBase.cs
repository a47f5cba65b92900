/*
 * Bindable state for the loading page: a spinner view model created once, plus four product values
 * the page's icon binds to. The setters are protected, so only derived view models change them,
 * and each one goes through Set.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Controls.LoadingSpinners;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes.Specifics;

public class LoadingArchetypePageViewModelBase : SetupBindableViewModelBase {
    public LoadingArchetypePageViewModelBase() {
        LoadingVM = new LoadingSpinnerWithDescriptionViewModel();
    }

    /// <summary>
    /// Get-only and created in the constructor, which matches the page passing this instance
    /// straight to the spinner when the page is built.
    /// </summary>
    public LoadingSpinnerWithDescriptionViewModel LoadingVM { get; }

    private ProductInfo? _productInfo;
    public ProductInfo? ProductInfo {
        get => _productInfo;
        protected set => Set(ref _productInfo, value);
    }
    
    private ProductType _productType;
    public ProductType ProductType {
        get => _productType;
        protected set => Set(ref _productType, value);
    }
    
    private string? _colorId;
    public string? ColorId {
        get => _colorId;
        protected set => Set(ref _colorId, value);
    }
    
    private ProductImageType? _imageType;
    public ProductImageType? ImageType {
        get => _imageType;
        protected set => Set(ref _imageType, value);
    }

}
