/*
 * Lists the phases not tied to any one audio family: initialize, account, assets, push marketing,
 * finalizing and done, plus the abort, error and empty exits. Each accessor takes no arguments and
 * returns an IProductSetupPhase.
 */
namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface ICommonPhases
    {
        IProductSetupPhase AbortPhase();
        IProductSetupPhase AssetPhase();
        IProductSetupPhase ErrorPhase(); 
        IProductSetupPhase EmptyPhase();
        IProductSetupPhase AddToAccountPhase();
        IProductSetupPhase FinalizePhase();
        IProductSetupPhase SetupInitializePhase();
        IProductSetupPhase DonePhase();
        IProductSetupPhase PushMarketingPermissionPhase();
        IProductSetupPhase DetermineFinalizePhase();
    }
}
