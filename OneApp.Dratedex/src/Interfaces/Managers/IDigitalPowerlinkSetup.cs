using OneApp.Dratedex.Models.Sound;

namespace OneApp.Dratedex.Interfaces.Managers;

/// <summary>
/// The speaker test methods assume the caller already holds the communicator lock and keeps it
/// until the test is stopped.
/// </summary>
public interface IDigitalPowerlinkSetup
{
  /// <summary>
  /// Null when the setup cannot be read.
  /// </summary>
  Task<DigitalSpeakerSetup?> GetSpeakerSetupAsync();

  /// <summary>
  ///   Start the speaker test.
  ///   Note: product->communicator was locked before, and should still be locked.
  /// </summary>
  /// <param name="friendlyName">
  ///   The friendly name of the speaker to test?
  /// </param>
  Task<bool> StartSpeakerTestAsync(string friendlyName);

  /// <summary>
  ///   Stop the speaker test.
  ///   Note: product->communicator was locked before, and should still be locked.
  /// </summary>
  /// <param name="friendlyName">
  ///   The friendly name of the speaker to test.
  /// </param>
  Task<bool> StopSpeakerTestAsync(string friendlyName);
}
