/*
 * Base for tiles that offer three options. Each slot can carry an optional Lottie animation and
 * font image, which subclasses assign through the protected setters. SelectedId records the chosen
 * option and raises a change notification when it changes.
 */
using Microsoft.Maui.Graphics;
using OneApp.Application.Providers.Connectivity;
using OneApp.Application.Services;
using OneApp.Controllers;
using OneApp.Core.Abstracts;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Interfaces;
using OneApp.Utilities.Attributes.DependencyInjection;
using OneApp.Utilities.Extensions;

using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Events;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles.Base;

public abstract class ProductControlThreeButtonTileBaseViewModel : ProductControlTileBaseViewModel
{
    /// <summary>
    /// Starts at -1, before SetSelected or SelectedId is first assigned.
    /// </summary>
    private int _selectedId = -1;

    public ProductControlThreeButtonTileBaseViewModel(IProduct product, int columns) : base(product, columns)
    {
    }

    public virtual LottieAnimationTypes? FirstAnimation { get; protected set; }

    public virtual LottieAnimationTypes? SecondAnimation { get; protected set; }

    public virtual LottieAnimationTypes? ThirdAnimation { get; protected set; }

    public virtual FontImageEnum? FirstImage { get; protected set; }

    public virtual FontImageEnum? SecondImage { get; protected set; }

    public virtual FontImageEnum? ThirdImage { get; protected set; }

    public int SelectedId
    {
        get => _selectedId;
        set
        {
            Set(ref _selectedId, value);
        }
    }

    /// <summary>
    /// Virtual so subclasses can react to a selection; this base version only stores the index, and
    /// notification happens only if it differs from the current one.
    /// </summary>
    public virtual void SetSelected(int i)
    {
        SelectedId = i;
    }
}
