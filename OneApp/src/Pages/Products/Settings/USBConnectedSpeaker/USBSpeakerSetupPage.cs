/*
 * Builds the USB speaker setup page on the image-and-text archetype, with no behavior of its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.UsbConnectedSpeaker;

namespace OneApp.Pages.Products.Settings.USBConnectedSpeaker;

/// <summary>
/// A basic page class
/// </summary>
public class USBSpeakerSetupPage : ImageTextArchetype
{
    /// <summary>
    /// All setup comes from the base constructor, which receives the page model and a fixed true
    /// flag.
    /// </summary>
    public USBSpeakerSetupPage(USBSpeakerSetupPageModel model) : base(model, true)
    {
    }
}
