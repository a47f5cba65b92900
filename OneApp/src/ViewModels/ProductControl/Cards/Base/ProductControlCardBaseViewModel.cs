/*
 * Abstract base for cards shown on a product's control screen. Each card holds its product, an
 * optional product image or image kind, bindable text and a close command that the owner can set.
 * Subclasses override ShouldBeShownAsync to decide visibility, and the base version always answers
 * false. They override OnTap to act when the card is tapped, and the base tap calls HaveBeenShown.
 */
using System.Windows.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;

namespace OneApp.ViewModels.ProductControl.Cards.Base;

public abstract class ProductControlCardBaseViewModel : ViewModelBase
{
    private string _text = string.Empty;

    public ProductControlCardBaseViewModel(IProduct product)
    {
        Product = product;
    }

    public IProduct Product { get; }
    public virtual ProductImageType? ProductImageType { get; }
    public virtual ImageType? ImageType { get; }
    public ICommand? CloseCommand { get; set; }
    public virtual string Text
    {
        get => _text;
        set => Set(ref _text, value);
    }

    public virtual Task<bool> ShouldBeShownAsync()
    {
        return Task.FromResult(false);
    }

    public virtual void OnTap()
    {
        HaveBeenShown();
    }

    protected void HaveBeenShown()
    {
    }
}
