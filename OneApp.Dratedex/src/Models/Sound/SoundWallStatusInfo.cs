/*
 * Pairs optional sound wall information with a flag saying the status request timed out.
 */
namespace OneApp.Dratedex.Models.Sound
{
    public class SoundWallStatusInfo
    {
        public SoundWallInformation? Information { get; set; }

        public bool DidTimeOut { get; set; }
    }
}
