/*
 * Bonding prompt error kinds. None is member 0, so default(BondingPromptErrorsEnum) equals None.
 */
namespace OneApp.Syrotec.Bonding
{
    public enum BondingPromptErrorsEnum
    {
        None,
        General,
        MissingPeerPairingInformation,
        BondingNeverStartedError,
        BondingNeverFinishedError,
        UserCancelledPrompt
    }
}
