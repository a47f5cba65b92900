/*
 * Enums for the setup tutorial: how a flow ended, and which step it is at.
 */
namespace OneApp.PageModels.Features.ProductSetup.Tutorial;

public enum FlowResult
{
    Finished,
    Dismissed
}

public enum TutorialStep
{
    Unknown,
    ProductSurfaceAndInteraction,
    SoundDirectivity,
    CurtainControl,
    SetupOverview,
    Dranolor,
    DranolorMultiroom
}
