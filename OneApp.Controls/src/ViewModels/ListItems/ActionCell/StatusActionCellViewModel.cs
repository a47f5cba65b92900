/*
 * Info cell for a product status row, showing a product picture and an optional animation, with a
 * typed command and its parameter. When Animation gets a new value, the setter announces
 * GotRightImage again and sets AnimationVisible to whether an animation is present.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Images;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class StatusActionCellViewModel<T> : InfoActionCellViewModel
{
    private LottieAnimationTypes? _animation;

    private bool _animationVisible;

    private RelayCommand<T> _command;

    private T _commandParameter;

    public RelayCommand<T> Command
    {
        get
        {
            return _command;
        }
        set
        {
            Set(ref _command, value, "Command");
        }
    }

    public T CommandParameter
    {
        get
        {
            return _commandParameter;
        }
        set
        {
            Set(ref _commandParameter, value, "CommandParameter");
        }
    }

    public IProduct Product { get; set; }

    public LottieAnimationTypes? Animation
    {
        get
        {
            return _animation;
        }
        set
        {
            if (Set(ref _animation, value, "Animation"))
            {
                RaisePropertyChanged("GotRightImage");
                AnimationVisible = value.HasValue;
            }
        }
    }

    public bool AnimationVisible
    {
        get
        {
            return _animationVisible;
        }
        set
        {
            Set(ref _animationVisible, value, "AnimationVisible");
        }
    }

    /// <summary>
    /// The title comes from the product's own ProductInfo, while the separate productInfo argument
    /// is what the cell displays, so the two may differ. A null product gives a null title.
    /// </summary>
    public StatusActionCellViewModel(IProduct product, ProductInfo productInfo, LottieAnimationTypes? animation)
        : base(product?.ProductInfo?.FriendlyName, null)
    {
        base.ProductInfo = productInfo;
        Product = product;
        // A set ProductImageType makes GotProductImage true, and so GotLeftImage true as well.
        base.ProductImageType = OneApp.Core.Models.Images.ProductImageType.ProductImage;
        // Goes through the setter. A null animation equals the field's default, so Set reports no
        // change and AnimationVisible stays false.
        Animation = animation;
    }
}
