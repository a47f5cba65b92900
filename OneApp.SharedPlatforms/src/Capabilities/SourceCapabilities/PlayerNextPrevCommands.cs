namespace OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

/// <summary>
/// What the player's next and previous buttons send for the current source.
/// </summary>
public enum PlayerNextPrevCommands
{
    /// <summary>Next or previous track.</summary>
    Track,

    /// <summary>Wind and rewind.</summary>
    Next,

    /// <summary>Channel up and down.</summary>
    FastForward
}
