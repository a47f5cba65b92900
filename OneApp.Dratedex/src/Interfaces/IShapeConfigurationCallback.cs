using OneApp.Utilities.Messaging;

namespace OneApp.Dratedex.Interfaces;

/// <summary>
///   Provides service callback interface for wall-start configuration process.
/// </summary>
public interface IShapeConfigurationCallback
{
  /// <summary>
  ///   Invoked on every status change on the configured wallstart unit(s) in order to
  ///   notify the status to UI. This might report either error or progress status.
  /// </summary>
  /// <param name="progressMessage">Description of status change for showing to the user.</param>
  void ProgressMessage(string progressMessage);

  /// <summary>
  ///   Invoked when wall-start configuration process has been failed.
  /// </summary>
  /// <param name="failureMessage">Decription about the failure.</param>
  void Failed(string? failureMessage);

  /// <summary>
  ///   Invoked when wall-start configuration process has been failed fatally. (with appropriate instruction for recovery).
  /// </summary>
  /// <param name="failureMessage">Decription about the failure.</param>
  void FailedFatally(BulletMessageBlock failureMessage);

  /// <summary>
  ///   Invoked when wall-start configuration process has been succeeded.
  /// </summary>
  void Succeeded();
}
