namespace OneApp.Application.Models.ProductSetup.SpeakerPosition;

/// <summary>
/// A speaker position the user can pick during setup; the setup parameters hold a list of them.
/// </summary>
public interface ISpeakerPosition
{
    string Name { get; }

    bool IsSelected { get; set; }
}
