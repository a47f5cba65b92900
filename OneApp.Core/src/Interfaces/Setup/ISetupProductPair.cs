namespace OneApp.Core.Interfaces.Setup;

/// <summary>
///   Provides an interface for setup product pair which is used in different application flows,
///   including manual setup flow.
/// </summary>
public interface ISetupProductPair
{
  /// <summary>
  ///   Gets or sets an object for the first product.
  /// </summary>
  ISetupProduct FirstProduct { get; set; }

  /// <summary>
  ///   Gets or sets an object for the second product.
  /// </summary>
  ISetupProduct SecondProduct { get; set; }
}
