using OneApp.Core.Interfaces;

namespace OneApp.Dratedex.Interfaces.Managers;

/// <summary>
/// Stores the classic-interface flag in the app. GetClassicInterfaceStatusFromProduct reads the
/// value from the product itself.
/// </summary>
public interface IASESettingsManager
{
  /// <summary>
  /// Gets and sets if the device supports the new Classic Interface.
  /// Default value: false.
  /// </summary>
  public bool IsClassicInterfaceEnabled { get; set; }

#region methods
  Task<bool> UpdateProductAsync(IProduct product);
  Task<bool> GetClassicInterfaceStatusFromProduct(IProduct product);
#endregion
}
