/*
 * Abstract base for helpers that apply a gesture mapping asynchronously, sharing the config
 * manager given at construction with every subclass.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers;

public abstract class CustomiserHelperBase
{
    protected CustomiserHelperBase(IProductGestureConfigManager configManager)
    {
        ConfigManager = configManager;
    }

    protected IProductGestureConfigManager ConfigManager { get; }

    /// <summary>
    /// Each subclass decides how a mapping is applied and what the returned bool means.
    /// </summary>
    public abstract Task<bool> SetGestureAsync(GestureMapping mapping);
}
