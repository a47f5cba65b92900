/*
 * Three pages that each pass their own page model, with the same true flag, to the shared
 * image-and-text archetype.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition;

namespace OneApp.Pages.Products.Settings.ListeningPosition;

/// <summary>
/// Internal, unlike the two pages below, so only code in this assembly can reference it.
/// </summary>
internal class ListeningPositionMicrophonePage(ListeningPositionMicrophonePageModel model) : ImageTextArchetype(model, true);

public class ListeningPositionPlaceMicrophonePage(ListeningPositionPlaceMicrophonePageModel model) : ImageTextArchetype(model, true);

public class ListeningPositionStartSetupPage(ListeningPositionStartSetupPageModel model) : ImageTextArchetype(model, true);
